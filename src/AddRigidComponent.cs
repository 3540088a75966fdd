/*
 * Each Space press adds a RayfireRigid to targetObject, set as dynamic, runtime-demolishable mesh,
 * and initializes it once those settings are set.
 */
using UnityEngine;

public class AddRigidComponent : MonoBehaviour
{
    public GameObject targetObject;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space) && targetObject != null)
        {
            // AddComponent adds a new component on each press, even if the object already has one.
            var newRigid = targetObject.AddComponent<RayFire.RayfireRigid>();
            newRigid.simulationType = RayFire.SimType.Dynamic;
            newRigid.demolitionType = RayFire.DemolitionType.Runtime;
            newRigid.objectType = RayFire.ObjectType.Mesh;
            newRigid.Initialize();
        }
    }
}
