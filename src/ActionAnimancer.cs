/*
 * Plays one clip on an Animancer component as an AI action, either at once through Exec or as a
 * coroutine through ExecAsync that waits on the resulting state. Both paths set root motion and
 * culling first and apply speed and foot IK to the new state. Both then put clip back to the clip
 * captured in Awake, so a clip assigned for one run lasts only that run.
 */
using System.Collections;
using System.Collections.Generic;
using Animancer;
using UnityEngine;

/// <summary>
/// アニメーションを再生する
/// </summary>
public class ActionAnimancer : AIAction
{
    public AnimancerComponent animTarget;
    public AnimationClip clip;
    public float animSpeed = 1.0f;
    public float fadeDuration = 0.2f;
    public bool rootMotion = true;

    private AnimancerState state;
    private AnimationClip defaultClip;

    private void Awake()
    {
        // Snapshot of the inspector clip, taken before any run, so later overrides of clip can be
        // undone after each play.
        defaultClip = clip;
    }


    public override bool Exec(AIActionManager manager)
    {
        if (isDebug)
        {
            Debug.Log("[開始]アニメーション:"+ clip.name);
        }
        AnimancerComponent animancer = animTarget;
        animancer.Animator.applyRootMotion = rootMotion;
        animancer.Animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
        
        // A zero fade, or the same clip already playing, stops everything first so the clip starts
        // over rather than blending from its current state.
        if (fadeDuration == 0 || animancer.IsPlayingClip(clip)) {
            animancer.Stop();
            if (isDebug)
            {
                Debug.Log("[開始]アニメーションをストップする");
            }
        }
        state = animancer.Play(clip, fadeDuration);
        state.Speed = animSpeed;
        state.ApplyFootIK = true;
        clip = defaultClip;
        return true;
    }

    public override System.Collections.IEnumerator ExecAsync(AIActionManager manager)
    {
        if (isDebug)
        {
            Debug.Log("[開始]非同期アニメーション:" + clip.name);
        }
        AnimancerComponent animancer = animTarget;
        animancer.Animator.applyRootMotion = rootMotion;
        animancer.Animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
        if (fadeDuration == 0 || animancer.IsPlayingClip(clip))
        {
            animancer.Stop();
        }
        state = animancer.Play(clip, fadeDuration);
        state.Speed = animSpeed;
        state.ApplyFootIK = true;
        // The coroutine resumes only when the state's own enumerator finishes, so the end log and
        // the clip reset wait for playback instead of running at once as in Exec.
        yield return state;

        if (isDebug)
        {
            Debug.Log("[終了]非同期アニメーション:" + clip.name);
        }
        clip = defaultClip;
    }


    /// <summary>
    /// 名前をつける
    /// </summary>
    public override void Rename()
    {
        this.gameObject.name = "ActionAnimancer";
    }
}
