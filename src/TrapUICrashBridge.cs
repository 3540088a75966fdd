/*
 * Exposes UICrashManager.CrashStart as a parameterless method for event wiring.
 */
using UnityEngine;

public class TrapUICrashBridge : MonoBehaviour
{
    public void Execute()
    {
        UICrashManager.Instance.CrashStart();
    }
}
