/*
 * Behavior tree action that fills an empty move point with the current room's trap area from
 * TrapAreaManager, and succeeds only when a point is set afterwards.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// GetTrapPointAction.cs
/// トラップエリアポイント取得
/// </summary>
public class GetTrapPointAction : Action
{
    /// <summary>
    /// 移動先
    /// </summary>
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
        // An existing point is kept as it is, and the manager is asked only when the slot is
        // empty.
        if(movePoint.Value == null)
        {
            var area = SingletonMonoBehaviour<TrapAreaManager>.Instance.GetCurrentRoomTrapArea(); 
            if(area != null)
            {
                movePoint.Value = area.gameObject;
            }
        }

        if(movePoint.Value == null)
        {
            return TaskStatus.Failure;
        }

        return TaskStatus.Success;
    }
}
