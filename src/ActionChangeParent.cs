/*
 * Attaches the manager's target under a parent at a local pose, or detaches it, as an AI action
 * that always reports success. The parent it attaches to is recorded in manager.currentParent, and
 * that record is what lets a later reset run. On reset, the target is moved to a chosen world
 * position with zero world rotation.
 */
using UnityEngine;

/// <summary>
/// ターゲットの親を操作する
/// </summary>
public class ActionChangeParent : AIAction
{
    /// <summary>
    /// 親を解除する
    /// </summary>
    public bool resetParent;

    /// <summary>
    /// 親になるキャラクター
    /// </summary>
    public Transform parent;


    /// <summary>
    /// 付与する位置
    /// </summary>
    public Vector3 postion;


    /// <summary>
    /// 付与する角度
    /// </summary>
    public Vector3 rotation;


    /// <summary>
    /// 解除する場合の位置
    /// </summary>
    public Transform resetTarget;

    /// <summary>
    /// 自分を変更する対象に戻す
    /// </summary>
    public Transform rootTarget;

    public override bool Exec(AIActionManager manager)
    {
        if(!resetParent)
        {
            manager.target.transform.parent = parent;
            manager.target.transform.localPosition = postion;
            manager.target.transform.localEulerAngles = rotation;

            // The recorded parent may differ from the actual transform parent when rootTarget is
            // set, which lets the reset logic treat another object as the owner.
            if (rootTarget != null)
            { 
                manager.currentParent = rootTarget;
            }
            else
            {
                manager.currentParent = parent;
            }
        }
        else
        {
            // Nothing is attached, so a reset is a no-op, and repeated resets are harmless.
            if (manager.currentParent == null)
            {
                return true;
            }
            Vector3 position = Vector3.zero;
            // Without resetTarget the target keeps its current world position. For example, a
            // target at world (3,0,5) stays at (3,0,5) after detaching.
            if(resetTarget != null)
            {
                position = resetTarget.position;
                Debug.Log("RestTarget="+ resetTarget.gameObject.name);
            }
            else
            {
                position = manager.target.transform.position;
                Debug.Log("ターゲットがいないので現在の座標"+ manager.currentParent.name);
            }
            manager.target.transform.parent = null;
            manager.target.transform.position = position;
            manager.target.transform.eulerAngles = new Vector3(0, 0, 0);
            // Clearing the record makes the next reset skip, until a new attach.
            manager.currentParent = null;
        }
        return true;
    }

    /// <summary>
    /// 名前をつける
    /// </summary>
    public override void Rename()
    {
        this.gameObject.name = "ActionChangeParent";
    }

}
