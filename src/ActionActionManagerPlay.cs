/*
 * An AI action whose Exec calls Play on the AIActionManager held in act, not on the manager passed
 * in, and always reports success. ActionChangeActionManagerTarget can swap act at runtime through
 * ChangeTargetAction.
 */
using UnityEngine;

/// <summary>
/// ActionManagerのPlayを実行する
/// </summary>
public class ActionActionManagerPlay : AIAction
{
    public AIActionManager act;


    public override bool Exec(AIActionManager manager)
    {
        act.Play();
        return true;
    }


    /// <summary>
    /// ターゲットを変更する
    /// </summary>
    public void ChangeTargetAction(AIActionManager changeAct)
    {
        this.act = changeAct;
    }

    /// <summary>
    /// 名前をつける
    /// </summary>
    public override void Rename()
    {
        this.gameObject.name = "ActionManager";
    }
}
