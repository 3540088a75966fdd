/*
 * Plays a one-off animation on an enemy while its behavior tree is paused, then hands control
 * back. PlayAnim starts a random clip from animClip and enables the ray sensor. EventEnd runs when
 * the clip ends, or sooner through the per-frame check set up in Start as soon as the sensor
 * detects anything. The isPlayEvent flag makes only the first of these two triggers take effect.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Animancer;
using SensorToolkit;
using UniRx;
using UniRx.Triggers;
using DG.Tweening;
using BehaviorDesigner.Runtime;

public class EnemyAnimPlayEvent : EnemyEventBase
{
    AnimancerState tmpState;
    public BehaviorTree ai;
    public AnimancerComponent anim;
    public List<AnimationClip> animClip;
    public BTSetDataEnemy settingdata;
    public RaySensor sensor;
    public float animPlaySpeed = 1;
    private bool isPlayEvent;
    void Start()
    {
        // The sensor stays off outside an event, so it only serves to cut an event short.
        sensor.enabled = false;

        this.UpdateAsObservable()
            .Where(x => isPlayEvent)
            .Where(x => sensor.DetectedObjects.Count > 0)
            .Subscribe(x =>
            {
                EventEnd();
            }).AddTo(this.gameObject);
    }

    /// <summary>
    /// Stops the enemy and plays one of animClip; the event ends with the clip or when the ray
    /// sensor detects something.
    /// </summary>
    public void PlayAnim()
    {
        if (!IsStateExecutableEvent() || animClip.Count == 0)
        {
            return;
        }

        eventManager.OnEventStart();
        ai.DisableBehavior();
        tmpState = anim.Play(animClip.RandomAt(), 0.2f);
        // The speed is set on the returned state, so animPlaySpeed affects only this playback.
        tmpState.Speed = animPlaySpeed;
        tmpState.Events.OnEnd = EventEnd;
        sensor.enabled = true;
        isPlayEvent = true;
    }

    public void EventEnd()
    {
        if (!isPlayEvent)
        {
            return;
        }

        isPlayEvent = false;
        sensor.enabled = false;
        eventManager.OnEventEnd();
        ai.EnableBehavior();
        // On return, the run clip is played if the tree's IsChase is true and the walk clip
        // otherwise, both taken from settingdata's current data with a 0.2 s fade.
        if ((bool)ai.GetVariable("IsChase").GetValue())
        {
            anim.Play(settingdata.data.run, 0.2f);
        }
        else
        {
            anim.Play(settingdata.data.walk, 0.2f);
        }
    }
}
