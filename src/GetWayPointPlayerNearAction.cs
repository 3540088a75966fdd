using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// GetWayPointPlayerNearAction.cs
/// ウェイポイント使用して移動先を指定
/// </summary>
public class GetWayPointPlayerNearAction : Action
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
        // Keeps any existing point and only asks for a point near the player when movePoint
        // is empty.
        if(movePoint.Value == null)
        {
            WayPointData point = SingletonMonoBehaviour<WayPointManager>.Instance.GetRandomPointPlayerNear();
            if(point != null)
            {
                movePoint.Value = point.gameObject;
            }
        }
        
        // Succeeds even when no point was found, so the next task must handle a null movePoint.
        return TaskStatus.Success;
    }
}
