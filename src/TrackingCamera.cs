using UnityEngine;
using DG.Tweening;

public class TrackingCamera : MonoBehaviour
{
    public GameObject target;
    public Vector3 offset;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void LateUpdate()
    {
        // This runs in LateUpdate so the aim uses the target's position after this frame's Update
        // has moved it.
        transform.LookAt(target.transform.position);
    }
}
