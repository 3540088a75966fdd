/*
 * Synchronous sequence step that starts the EffectManager glitch effect, or ends it when endEffect
 * is set, and returns without waiting for the effect.
 */
using UnityEngine;
/*
 * ワールド操作系アクション
 * カメラ操作やアバター操作などのワールド全体へ影響を及ぼすアクション
 * */
public class ActionViewEffect : AIAction
{
    public bool endEffect;

    public override bool Exec(AIActionManager manager)
    {
        if (!endEffect)
        {
            SingletonMonoBehaviour<EffectManager>.Instance.GlitchStart();
        }
        else
        {
            SingletonMonoBehaviour<EffectManager>.Instance.GlitchEnd();
        }
        return true;
    }

    public override void Rename()
    {
        gameObject.name = "ActionViewEffect";
    }
}
