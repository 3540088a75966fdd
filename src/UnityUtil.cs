/*
 * Static helpers: Destroy forwards to Object.Destroy, and two Transform extensions replace one
 * local Euler angle while keeping the other two.
 */
using UnityEngine;

/// <summary>
/// Small helpers for objects and transforms.
/// </summary>
public static class UnityUtil
{
    public static void Destroy(GameObject obj)
    {
        Object.Destroy(obj);
    }

    public static void SetLocalEulerAnglesY(this Transform self, float y)
    {
        // localEulerAngles returns a Vector3 copy, so the angle is changed on that copy and
        // written back.
        var angles = self.localEulerAngles;
        angles.y = y;
        self.localEulerAngles = angles;
    }

    public static void SetLocalEulerAnglesZ(this Transform self, float z)
    {
        var angles = self.localEulerAngles;
        angles.z = z;
        self.localEulerAngles = angles;
    }
}
