using UnityEngine;

/// <summary>
/// Keeps the minimap camera over the target; with rotation on, the map turns with the target's yaw.
/// </summary>
public class MinimapCameraController : MonoBehaviour
{
    public Transform target;
    public bool isRotate = true;

    void LateUpdate()
    {
        if (target == null)
        {
            return;
        }

        transform.position = new Vector3(target.position.x, transform.position.y, target.position.z);
        transform.eulerAngles = new Vector3(90f, isRotate ? target.eulerAngles.y : 0f, 0f);
    }

    public void RotateEnabled(bool val)
    {
        isRotate = val;
    }
}
