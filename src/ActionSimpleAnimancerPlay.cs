/*
 * Synchronous sequence step that plays clip on a SimpleAnimancerPlay target. It first sets or
 * clears the target's blend clip and blend speed. After starting the clip, it sets the base speed
 * and root motion.
 */
using UnityEngine;
using Animancer;
/*
 * 動画再生制御アクション
 * */
public class ActionSimpleAnimancerPlay : AIAction
{
    public SimpleAnimancerPlay animTarget;
    public AnimationClip clip;

    public bool useBlend;
    public AnimationClip blendClip;
    public float blendSpeed =1;

    public float animSpeed = 1;
 
    public float fadeDuration = 0.2f;
    public bool rootMotion = true;

    private AnimancerState state;
    private AnimationClip defaultClip;

	void Awake()
	{
        // Keeps the clip assigned in the inspector at Awake.
        defaultClip = clip;
        isAsync = false;
	}

	public override bool Exec(AIActionManager manager)
    {
        if (isDebug)
        {
            Debug.Log("[開始]アニメーション:" + clip.name);
        }
        //アニメーションをブレンドするかどうか
        if (useBlend)
        {
            animTarget.blendClip = blendClip;
            animTarget.useBlend = true;
            animTarget.animSpeedBlend = blendSpeed;
        }
        else
        {
            // Clearing these stops a blend set by an earlier step on the same target from carrying
            // over.
            animTarget.blendClip = null;
            animTarget.useBlend = false;
        }
        //アニメーション再生
        animTarget.PlayAnim(clip);
        // Speed and root motion are applied after PlayAnim.
        animTarget.baseClipSpeed = animSpeed;
        animTarget.anim.Animator.applyRootMotion = rootMotion;


        return true;
    }

    public override void Rename()
    {
        gameObject.name = "SimpleAnimancerPlay";
    }
}
