/*
 * Holds inspector-editable gizmo settings: a shape choice, sphere size, box size, colour, and show
 * and selected-only flags. The class itself draws nothing.
 */
using UnityEngine;

public class BRABETROGizmo : MonoBehaviour
{
    public enum GIZUMO_TYPE {
        BOX = 0,
        SPHERE = 1,
        ARROW
    }

    public bool selectedOnly = false;

    [SerializeField]
    public GIZUMO_TYPE gizumoType = GIZUMO_TYPE.SPHERE;

    [SerializeField]
    public float gizmoSphereSize = 0.2f;

    [SerializeField]
    public Vector3 gizmoBoxSize = new Vector3(0.2f, 1f, 0.2f);

    [SerializeField]
    public Color gizmoColor = Color.black;

    public bool isShow = true;
}
