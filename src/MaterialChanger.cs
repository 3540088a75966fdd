/*
 * Records each child renderer's materials so they can be replaced and later restored.
 * GetMaterials, run on Start when autoLoad is set, snapshots every Renderer in the hierarchy. The
 * change methods fill every material slot with one material, and ResetMaterial puts the saved
 * arrays back.
 */
using System.Collections.Generic;
using UnityEngine;

public class MaterialChanger : MonoBehaviour {
    public bool autoLoad = true;
    public List<DefaultMeshData> data;
    public Material changeMaterial;
    public bool autoMaterialChange = false;

    // Use this for initialization
    void Start () {
        if (autoLoad) {
            GetMaterials();
        }

        if (autoMaterialChange) {
            ChangeMaterial();
        }
    }

    public void GetMaterials() {
        data = new List<DefaultMeshData>();
        Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < renderers.Length; i++) {
            DefaultMeshData subData = new DefaultMeshData();
            subData.renderData = renderers[i];
            // Reading Renderer.materials yields per-renderer instances, and those saved arrays are
            // what ResetMaterial reassigns.
            subData.materialData = renderers[i].materials;
            data.Add(subData);
        }
    }

    public void ChangeMaterial() {
        for(int i = 0; i < data.Count; i++) {
            data[i].renderData.materials = CreateMaterialList(data[i], changeMaterial);
        }
    }

    public void ChangeCustomMaterial(Material customMaterial) {
        for (int i = 0; i < data.Count; i++) {
            data[i].renderData.materials = CreateMaterialList(data[i], customMaterial);
        }
    }

    public void ResetMaterial() {
        for (int i = 0; i < data.Count; i++) {
            data[i].ResetMaterial();
        }
    }

    private Material[] CreateMaterialList(DefaultMeshData dmd, Material changeMat) {
        // The slot count is kept, so a renderer with three material slots gets three references to
        // the same material.
        Material[] mats = new Material[dmd.materialData.Length];

        for(int i = 0; i < dmd.materialData.Length; i++) {
            mats[i] = changeMat;
        }

        return mats;
    }
}

[System.Serializable]
public class DefaultMeshData {
    public Renderer renderData;
    public Material[] materialData;

    public void ResetMaterial() {
        renderData.materials = materialData;
    }
}
