/*
 * Dispenses a random prefab from randomItems at exitPoint, launches it forward with a physics
 * impulse and restarts the sound on each purchase.
 */
using System.Collections.Generic;
using UnityEngine;

public class VendingMachineObject : MonoBehaviour
{
    
    public List<GameObject> randomItems;
    public float forcePower = 1;

    public AudioSource se;

    public GameObject exitPoint;
    
    
    void Start()
    {
        
    }

    public void Buy()
    {
        var item = randomItems.RandomAt();
        var obj = Instantiate(item);
        obj.transform.parent = exitPoint.transform;
        // Parenting, zeroing the local pose, then unparenting leaves the item at exitPoint's world
        // position and rotation.
        obj.transform.localPosition = obj.transform.localEulerAngles = Vector3.zero;
        obj.transform.parent = null;
        var rb = obj.GetComponent<Rigidbody>();
        rb.useGravity = true;
        rb.isKinematic = false;
        rb.AddForce(obj.transform.forward * forcePower,ForceMode.Impulse);
        if (se.isPlaying)
        {
            se.Stop();
        }
        se.Play();
    }
    
}
