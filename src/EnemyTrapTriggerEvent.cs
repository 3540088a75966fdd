/*
 * Kills on contact with a trap. Start plays defaultAnim and hides the kill camera. It then waits
 * for the first trigger entry while the game is in PLAY, no enemy event is running and the event
 * is enabled, and calls ShowKillEffect once because of Take(1). AttackVoice plays attackVoice at
 * the animated model.
 */
using System;
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using EasySelect;
using SensorToolkit;
using Animancer;
using Pathfinding;
using UnityEngine.Rendering;

public partial class EnemyTrapTriggerEvent : EnemyEventBase
{
    public Camera killCamera;
    
    public AnimancerComponent anim;

    public AnimationClip defaultAnim;
    public AnimationClip idleAnim;
    public ClipTransition killAnim;

    public string trapVoice;
    public string attackVoice;

    public Vector3 killAngle;
    // Start is called before the first frame update
    void Start()
    {
        anim.Play(defaultAnim, 0.2f, FadeMode.FixedSpeed);
        killCamera.gameObject.SetActive(false);
        this.OnTriggerEnterAsObservable()
            .Where(x => SingletonMonoBehaviour<GameManager>.Instance.state == GameManager.GAME_STATE.PLAY)
            .Where(x => eventManager.state == EnemyEventManager.EVENT_STATE.NONE)
            .Where(x => isEnabled == true)
            .Take(1)
            .Subscribe(x => {
                ShowKillEffect();
            }).AddTo(gameObject);
    }

    public void AttackVoice()
    {
        DarkTonic.MasterAudio.MasterAudio.PlaySound3DAtTransform(attackVoice, anim.gameObject.transform);
    }

    public void CameraShake()
    {
        // DOTween shake lasting 0.4 seconds at strength 2, with 15 vibrations, randomness 90, no
        // snapping and fading out.
        killCamera.transform.DOShakePosition(0.4f, 2F, 15, 90f, false, true);
    }

    void PlayKillAnim()
    {
        anim.Play(killAnim, 0.2f, FadeMode.FixedSpeed);
    }
}
