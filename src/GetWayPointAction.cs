using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// GetWayPointAction.cs
/// ウェイポイントランダム1個取得
/// </summary>
public class GetWayPointAction : Action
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
        // n falls in 0 to 99, so about 70% of picks use any point and about 30% use a point near
        // the player. A new number is drawn on every tick.
        int n = UnityEngine.Random.Range(0, 100);

        // Only an empty movePoint is filled. If no point is found it stays null, yet the task
        // still succeeds.
        if (movePoint.Value == null)
        {
            WayPointData point = null;
            if (n >= 30)
            {
                point = SingletonMonoBehaviour<WayPointManager>.Instance.GetRandomPoint();
            }
            else
            {
                point = SingletonMonoBehaviour<WayPointManager>.Instance.GetRandomPointPlayerNear();
            }

            if(point != null)
            {
                movePoint.Value = point.gameObject;
            }
        }

        return TaskStatus.Success;
    }
}
