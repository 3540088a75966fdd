/*
 * Action that either applies the shared blend shape list through the shared utility or, when
 * resetShape is set, asks the utility to reset its shapes; it succeeds in every case.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// PlayBlendShape.cs
/// ブレンドシェイプ再生
/// </summary>
public class PlayBlendShape : Action
{
    // ブレンドシェイプ再生ユーティリティ
    public SharedBlendShapeUtil util = default;

    // 指定ブレンドシェイプ
    public SharedBlendShapeDataList shape = default;

    // 指定ブレンドシェイプリセット
    public bool resetShape = false;

    // 初期処理
    public override void OnStart()
    {
        
    }

    // 実行処理
    public override TaskStatus OnUpdate()
    {
        // A missing utility or list is skipped without failing the task.
        if(resetShape == false)
        {
            if(util.Value != null)
            {
                if(shape.Value != null)
                {
                    util.Value.SetBlendShape(shape.Value.data, true, false);
                }
            }
        }
        else
        {
            if (util.Value != null)
            {
                util.Value.ResetBlendShape();
            }
        }
        
        return TaskStatus.Success;
    }
}
