/*
 * Spins the transform every frame by rot degrees per second around its local axes while isEnabled
 * is set.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour
{
    public Vector3 rot;
    public bool isEnabled;

    void Update()
    {
        if (isEnabled)
        {
            transform.Rotate(rot * Time.deltaTime);
        }
    }
}
