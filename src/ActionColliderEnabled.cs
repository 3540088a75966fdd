/*
 * A synchronous action that sets col.enabled to value, on by default.
 */
using UnityEngine;

/// <summary>
/// Colliderの値を変更する
/// </summary>
public class ActionColliderEnabled : AIAction
{
    public Collider col;
    public bool value = true;
    private void Awake()
    {
        isAsync = false;
    }
    public override bool Exec(AIActionManager manager)
    {
        col.enabled= value;
        return true;
    }
}
