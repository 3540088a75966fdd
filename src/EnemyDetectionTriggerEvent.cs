/*
 * When an object carrying DetectionObject enters this enemy's trigger, the enemy pauses its
 * behavior tree, plays that object's clip and blend shapes, and resumes through EndEvent after the
 * object's eventTimeSec. PhotoShotEvent runs the same sequence for a given DetectionObject without
 * the trigger or the IsExec check.
 */
using UnityEngine;

using System;
using UniRx;
using UniRx.Triggers;
using BehaviorDesigner.Runtime;
using Animancer;

//
//トリガーイベント
//
public class EnemyDetectionTriggerEvent : EnemyEventBase
{
    public BehaviorTree ai;     //AI
    public AnimancerComponent anim;
    public float eventTimeSec = 1.0f;   //イベント時間

    public BlendShapeUtil shape;
    public AvatarMaker avater;
    // Use this for initialization
    void Start()
    {
        this.OnTriggerEnterAsObservable()
            .Where(x=> IsStateExecutableEvent())
            .Subscribe(x =>
            {
                PlayEvent(x.gameObject);
            })
            .AddTo(gameObject);
    }

    /// <summary>
    /// イベント再生
    /// </summary>
    public void PlayEvent(GameObject target)
    {
        // Objects without DetectionObject are ignored.
        DetectionObject deobj = target.GetComponent<DetectionObject>();

        if (deobj != null)
        {
               // Nothing happens unless IsExec is true; OnExec runs before the event starts.
               if (deobj.IsExec())
                {
                    Debug.Log("PlayEvent");
                    deobj.OnExec();
                    eventManager.OnEventStart();
                    ai.DisableBehavior();
                    anim.Play(deobj.clip, 0.2f);

                    // The blend shape helper is fetched from the avatar on first use and kept for
                    // later events.
                    if(shape == null && avater != null)
                    {
                        shape = avater.GetBlendShapeUtil();
                    }

                    if(shape != null && deobj.shapeData != null)
                    {
                        shape.SetBlendShape(deobj.shapeData.data, true);
                    }

                    // The wait comes from the detection object, and the timer is dropped if this
                    // object is destroyed.
                    Observable.Timer(TimeSpan.FromSeconds(deobj.eventTimeSec))
                    .Take(1)
                    .Subscribe(x => { EndEvent(deobj); })
                    .AddTo(gameObject);
                }
        }
    }

    /// <summary>
    /// 写真撮影イベント用
    /// </summary>
    /// <param name="deobj"></param>
    public void PhotoShotEvent(DetectionObject deobj)
    {
        // Unlike PlayEvent, there is no IsExec or OnExec and no avatar lookup, so blend shapes
        // apply only if shape is already set.
        if (deobj != null)
        {
            Debug.Log("PhotoShotEvent");
            eventManager.OnEventStart();
            ai.DisableBehavior();
            anim.Play(deobj.clip, 0.2f);

            if (shape != null && deobj.shapeData != null)
            {
                shape.SetBlendShape(deobj.shapeData.data, true);
            }

            Observable.Timer(TimeSpan.FromSeconds(deobj.eventTimeSec))
                .Take(1)
                .Subscribe(x => { EndEvent(deobj); })
                .AddTo(gameObject);
        }
    }

    /// <summary>
    /// イベント終了
    /// </summary>
    public void EndEvent(DetectionObject obj)
    {
        if (obj != null)
        {
            // With autoRemove, onComplateEvent is invoked before the object is destroyed;
            // otherwise the object stays.
            if (obj.autoRemove)
            {
                obj.onComplateEvent.Invoke();
                GameObject.Destroy(obj.gameObject);
            }
        }

        // Runs even for a null object, so the AI always resumes.
        eventManager.OnEventEnd();
        ai.EnableBehavior();
    }
}
