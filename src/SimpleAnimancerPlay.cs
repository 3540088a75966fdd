/*
 * Drives an Animancer component from clip fields. Once initialised, PlayAnim runs again each time
 * baseClip or blendClip changes to a non-null clip. Init does nothing after its first run because
 * of isInit, and Start calls it only when playOnInit is set, so otherwise a caller must invoke it.
 * AddTo binds the subscriptions to the GameObject, so they end when it is destroyed.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using Animancer;
using UniRx;
using System.Linq;
using System;

/// <summary>
///
///     GameObjectにアタッチして使ってください。
/// </summary>
public partial class SimpleAnimancerPlay : MonoBehaviour
{
    public AnimancerComponent   anim;
    public AnimationClip        baseClip;
    public float                baseClipSpeed   = 1.0f;

    public bool                 useBlend        = true;
    public AnimationClip        blendClip;
    public AvatarMask           mask;
    public float                animSpeedBlend  = 1.0f;
    public bool                 setRandomAnim   = false;
    public AnimationClip[]      randomClip;

    public AnimationClip        blendFoot;
    public AvatarMask           maskFoot;

    public float                fadeTime        = 0.2f;
    public bool                 playOnInit      = true;

    AnimancerState              state;
    AnimancerState              stateBlend;

    bool isInit;

    // Start is called before the first frame update
    void Start()
    {
        isInit = false;
        if (playOnInit) Init();
    }

    public void Init()
    {
        if (isInit)
        {
            return;
        }

        // ObserveEveryValueChanged polls the field every frame, so a clip assigned from anywhere
        // is picked up without an explicit call.
        this.ObserveEveryValueChanged(x => x.baseClip)
            .Where(x => x != null)
            .Subscribe(_ => PlayAnim())
            .AddTo(gameObject);

        this.ObserveEveryValueChanged(x => x.blendClip)
            .Where(x => x != null)
            .Subscribe(_ => PlayAnim())
            .AddTo(gameObject);

        isInit = true;
    }

    void OnRandomClip()
    {
        RandomClip();
    }

    void OnRandomClipAgain()
    {
        RandomClip();
    }

    public void PlayAnim(AnimationClip clip)
    {
        baseClip = clip;
        PlayAnim();
    }

    /// <summary>
    /// Fetches anim again from this GameObject, leaving it null if no AnimancerComponent is
    /// attached.
    /// </summary>
    public void GetAnim()
    {
        anim = gameObject.GetComponent<AnimancerComponent>();
    }
}
