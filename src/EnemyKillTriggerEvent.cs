/*
 * Watches this object's trigger and calls ShowKillEffect when a collider enters while the game is
 * in PLAY, no enemy event is running, the event is enabled and the behavior tree's IsChase
 * variable is true. Take(1) limits this to one kill per object. CameraShake shakes the kill
 * camera, which Start hides, and PlayKillAnim fades into killAnim over 0.2 seconds.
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

public partial class EnemyKillTriggerEvent : EnemyEventBase
{
    public Camera killCamera;

    public BehaviorDesigner.Runtime.BehaviorTree ai;

    public AnimancerComponent anim;
    public AnimationClip idleAnim;
    public ClipTransition killAnim;
    // Start is called before the first frame update
    void Start()
    {
        killCamera.gameObject.SetActive(false);
        this.OnTriggerEnterAsObservable()
            .Where(x => SingletonMonoBehaviour<GameManager>.Instance.state == GameManager.GAME_STATE.PLAY)
            .Where(x => eventManager.state == EnemyEventManager.EVENT_STATE.NONE)
            .Where(x => isEnabled == true)
            .Where(x => (bool)ai.GetVariable("IsChase").GetValue() == true)
            .Take(1)
            .Subscribe(x => {
                ShowKillEffect();
            }).AddTo(gameObject);
    }

    public void CameraShake()
    {
        killCamera.transform.DOShakePosition(0.4f, 2F, 15, 90f, false, true);
    }

    void PlayKillAnim()
    {
        anim.Play(killAnim, 0.2f, FadeMode.FixedSpeed);
    }
}
