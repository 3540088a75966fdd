/*
 * Scriptable asset holding blend shape name and weight pairs; AddShape appends the name typed into
 * shape, and GetList reads the names available on the assigned renderer's shared mesh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Serialization;


[Serializable]
public class BlendShapeData{
    public string shapeName;
    public float value;
}


[CreateAssetMenu(menuName ="LLSD/BlendShapeDataList",fileName ="BlendShapeDataList")]
public class BlendShapeDataList : ScriptableObject {

 
    public SkinnedMeshRenderer skin;
    public string info;
    public List<BlendShapeData> data;


    public string shape;

    public void AddShape(){

        BlendShapeData item = new BlendShapeData();
        item.shapeName = shape;
        // Each added entry starts at weight 100, and the same name can be added more than once.
        item.value= 100f;
        data.Add(item);
    }

    public string[] GetList(){

         // With no renderer assigned this returns null rather than an empty array; otherwise names
         // follow the mesh's blend shape index order.
         if(skin==null)return null;

        List<string> list = new List<string>();
         for(int i=0;i<skin.sharedMesh.blendShapeCount;i++){
             string name = skin.sharedMesh.GetBlendShapeName(i);
            list.Add(name);
         }

         return list.ToArray();
    }
}
