/*
 * Moves the object along axis each frame, in units per second, in its local space.
 */
using UnityEngine;

public class ShowCase_Cam_Mov : MonoBehaviour
{
    public Vector3 axis;
    void Start()
    {
    }

    void Update()
    {
        transform.Translate(Time.deltaTime * axis);
    }
}
