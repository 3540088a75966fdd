/*
 * An action that repoints an ActionActionManagerPlay at changeAction, so that action's next Exec
 * plays a different manager.
 */
using UnityEngine;

/// <summary>
/// 別のアクションのPlayをできるようにする
/// </summary>
public class ActionChangeActionManagerTarget : AIAction
{
    public ActionActionManagerPlay act;
    public AIActionManager changeAction;
    public override bool Exec(AIActionManager manager)
    {
        act.ChangeTargetAction(changeAction);

        return true;
    }

    /// <summary>
    /// 名前をつける
    /// </summary>
    public override void Rename()
    {
        this.gameObject.name = "ChangeActionManagerTarget";
    }
}
