/*
 * Action that snaps the target to the move point's world position and rotation in one tick, then
 * succeeds.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// MoveGameObjectPoint.cs
/// ポイント指定で移動（オブジェクト）
/// </summary>
public class MoveGameObjectPoint : Action
{
    // 移動させる対象
    public SharedGameObject target = default;

    // 移動先
    public SharedGameObject movePoint = default;

    // 実行処理
    public override TaskStatus OnUpdate()
    {
        target.Value.transform.position = movePoint.Value.transform.position;
        // Copying the angles makes the target face the same way as the point.
        target.Value.transform.eulerAngles = movePoint.Value.transform.eulerAngles;

        return TaskStatus.Success;
    }
}
