/*
 * Plays a clip through Animancer when the task starts and sets fade, root motion, speed and foot
 * IK; the task then succeeds at once or, with the completion check on, keeps running until the
 * clip passes 80% of its length.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Animancer;

/// <summary>
/// PlayAnimancer.cs
/// アニメンサーのアニメ再生用
/// 終了チェックはとりあえずtrueの場合は80％再生で
/// </summary>
public class PlayAnimancer : Action
{
    public SharedAnimancerComponent anim = default;
    public SharedAnimClip clip = default;
    public float fade = 0.0f;
    public bool isRootMotion = false;
    public bool applyFootIK = false;
    public float animSpeed = 1.0f;
    public FadeMode fadeMode = FadeMode.FromStart;
    public bool animationComplateCheck = false;

    AnimancerState state;

    // 初期処理
    public override void OnStart()
    {
        state = anim.Value.Play(clip.Value, fade, fadeMode);
        anim.Value.Animator.applyRootMotion = isRootMotion;
        state.Speed = animSpeed;

        state.ApplyFootIK = applyFootIK;
    }

    public override TaskStatus OnUpdate()
    {
        if(animationComplateCheck == false)
        {
            return TaskStatus.Success;
        }

        // If the shared clip no longer matches the clip of the state that was played, the task
        // keeps running and can't succeed through this check.
        if(state.Clip == clip.Value)
        {
            if(state.NormalizedTime >= 0.8f)
            {
                return TaskStatus.Success;
            }

            return TaskStatus.Running;
        }

        return TaskStatus.Running;
    }

}
