/*
 * Serializable settings with no behaviour of their own. They hold an on flag, one rotation axis,
 * start and end angles, a copy count, and pivot and attach objects. Defaults are four copies
 * ending at 360 degrees.
 */
using UnityEngine;

/// <summary>
/// 回転複製コライダー
/// </summary>
[System.Serializable]
public class EasyColliderRotateDuplicate {
    public enum ROTATE_AXIS {
        X,
        Y,
        Z,
    }

    public bool enabled;
    public ROTATE_AXIS axis;
    public float StartRotation;
    public GameObject pivot;
    public GameObject attachTo;
    public int NumberOfDuplications = 4;
    public float EndRotation = 360f;
}
