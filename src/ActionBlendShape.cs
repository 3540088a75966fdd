/*
 * Applies or resets a blend shape set as an AI action, always reporting success. It can take its
 * BlendShapeUtil from animSetting when none is assigned directly.
 */
using UnityEngine;

/// <summary>
/// 指定したブレンドシェイプに変形させる
/// </summary>
public class ActionBlendShape : AIAction
{

    public NPCTalkAnimSetting animSetting;
    public BlendShapeUtil util;
    public BlendShapeDataList shape;
    public bool useTween;
    public bool resetShape;

    public override bool Exec(AIActionManager manager)
    {
        // Falls back to the talk-animation setting's skin util only when util is unassigned, and
        // stores it for later runs.
        if(util == null && animSetting != null)
        {
            util = animSetting.skinUtil;
        }
        
        if (!resetShape)
        {
            if (util != null && shape != null)
            {
                // Only the flag arguments differ between these two calls: true for an instant set,
                // or false plus true when useTween is on.
                if (!useTween)
                {
                    util.SetBlendShape(shape.data, true);
                }
                else
                {
                    util.SetBlendShape(shape.data, false, true);
                }
            }
        }
        else
        {
            // Reset ignores shape entirely and needs only a util.
            if (util != null)
            {
                util.ResetBlendShape();
            }
        }
        return true;

    }
    /// <summary>
    /// 名前をつける
    /// </summary>
    public override void Rename()
    {
        this.gameObject.name = "ActionBlendShape";
    }
}
