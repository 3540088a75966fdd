/*
 * Applies or resets blend shapes on an NPC's skin utility. With resetShape false it passes the
 * shape data and the isReset and isTween flags through; with resetShape true it calls
 * ResetBlendShape instead.
 */
using UnityEngine;
public class ActionNPCTalkAnimSettingBlendShape : AIAction
{
    public NPCTalkAnimSetting talkSetting;
    public BlendShapeDataList shape;
    public bool isReset;
    public bool isTween;
    public bool resetShape;

    public override bool Exec(AIActionManager manager)
    {
        if (!resetShape)
        {
            // Any missing reference skips the call silently.
            if (talkSetting != null && talkSetting.skinUtil != null && shape != null)
            {
                talkSetting.skinUtil.SetBlendShape(shape.data, isReset, isTween);
            }
        }
        else
        {
            if (talkSetting != null && talkSetting.skinUtil != null)
            {
                talkSetting.skinUtil.ResetBlendShape();
            }
        }

        return true;
    }
    public override void Rename()
    {
        this.gameObject.name = "ActionNPCTalkAnimSettingBlendShape";
    }
}
