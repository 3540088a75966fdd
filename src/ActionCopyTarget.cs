/*
 * An action that copies copySource's world position and rotation onto target. The manager's own
 * target is not used.
 */
using UnityEngine;

/// <summary>
/// コピーさせる
/// </summary>
public class ActionCopyTarget : AIAction
{
    public Transform target;
    public Transform copySource;
    public override bool Exec(AIActionManager manager)
    {
        target.position = copySource.position;
        target.rotation = copySource.rotation;
        return true;
    }


    /// <summary>
    /// 名前をつける
    /// </summary>
    public override void Rename()
    {
        this.gameObject.name = "ActionCopyTarget";
    }
}
