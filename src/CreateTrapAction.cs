/*
 * Behavior tree action that passes the TrapAreaObject on the move point to the EnemyTrapSetEvent
 * on the NPC or one of its children.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// CreateTrapAction.cs
/// トラップ設置
/// </summary>
public class CreateTrapAction : Action
{
    // 対象
    public SharedGameObject npc;

    // 移動先
    public SharedGameObject movePoint;

    /// <summary>
    /// 初期処理
    /// </summary>
    public override void OnStart()
    {
        
    }

    /// <summary>
    /// 更新処理
    /// </summary>
    /// <returns></returns>
    public override TaskStatus OnUpdate()
    {
        if(movePoint.Value != null)
        {
            var area = movePoint.Value.GetComponent<TrapAreaObject>();
            if (area != null)
            {
                var eTrapEvt = npc.Value.GetComponentInChildren<EnemyTrapSetEvent>();
                if (eTrapEvt != null)
                {
                    eTrapEvt.SetTrapEvent(area);
                }
            }
        }
        
        // This succeeds even when the point, the area or the component is missing, so a later task
        // can't tell whether a trap event was set.
        return TaskStatus.Success;
    }
}
