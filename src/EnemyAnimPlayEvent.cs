using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Animancer;
using SensorToolkit;
using UniRx;
using UniRx.Triggers;
using DG.Tweening;
using UnityEngine.AI;
using DarkTonic.MasterAudio;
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
        sensor.enabled = false;

        // While an event plays, the event ends as soon as the ray sensor detects anything.
        this.UpdateAsObservable()
            .Where(x => isPlayEvent)
            .Where(x => sensor.DetectedObjects.Count > 0)
            .Subscribe(x =>
            {
                EventEnd();
            }).AddTo(this.gameObject);
    }
}
