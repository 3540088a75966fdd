/*
 * Spawns, throws and removes a single instance of senpukiObjectPrefab. CreateObject replaces any
 * existing instance and puts it in walk damage mode. ThorowObject detaches the instance, switches
 * it to throw damage mode, resets its damage object and launches it with physics. Throwing or
 * removing does nothing when no instance exists.
 */
using UnityEngine;

public class CreateSenpukiObject : MonoBehaviour
{
    public GameObject senpukiObjectPrefab;
    public GameObject createObject;
    public WeaponSenpukiObject weaponSenpuki;
    public TakeDamageObject dmgObject;

    void Start()
    {
    }

    public void CreateObject()
    {
        // Only one instance is kept; calling again destroys the previous one first.
        if (createObject != null) Destroy(createObject);
        createObject = Instantiate(senpukiObjectPrefab);
        weaponSenpuki = createObject.GetComponent<WeaponSenpukiObject>();
        weaponSenpuki.WalkDmgMode();
        weaponSenpuki.dmgObject.Init();
    }

    public void ThorowObject(Vector3 force)
    {
        if (createObject != null)
        {
            createObject.transform.parent = null;
            weaponSenpuki.ThrowDmgMode();
            weaponSenpuki.dmgObject.Reset();

            // A new Rigidbody is added at throw time, so the object stays free of physics until
            // thrown.
            Rigidbody rigidbody = createObject.AddComponent<Rigidbody>();
            rigidbody.isKinematic = false;
            rigidbody.useGravity = true;
            // Impulse mode applies the whole force in one step.
            rigidbody.AddForce(force, ForceMode.Impulse); 
        }
    }

    public void RemoveObject()
    {
        if(createObject != null)Destroy(createObject);
    }
}
