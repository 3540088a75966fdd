/*
 * Behavior tree action that halts the AIPath agent on the target object: it stops movement, turns
 * off path searching and clears the current path, then reports success.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Pathfinding;

/// <summary>
/// AsterMoveStop.cs
/// アスター系移動を遮断
/// </summary> 
public class AsterMoveStop : Action
{
    // 移動先
    public SharedGameObject target = default;

    // 初期処理
    public override void OnStart()
    {

    }

    // 実行処理
    public override TaskStatus OnUpdate()
    {
        var moveScript = target.Value.GetComponent<AIPath>();
        // With no AIPath on the target, nothing changes and the task still succeeds.
        if (moveScript != null)
        {
            moveScript.isStopped = true;
            moveScript.canSearch = false;
            moveScript.canMove = false;
            ResetPath(moveScript);
        }

        return TaskStatus.Success;
    }

    #region パスリセット
    public void ResetPath(AIPath ai)
    {
        ai.SetPath(null, true);
    }
    #endregion

}
