/*
 * Lets the enemy play an action supplied by an NPC once its range sensor detects an object
 * carrying DetectionNPCObject whose IsExec is true. ExecAction stops the behavior tree and
 * pathfinding, points the action's animation and look-at steps at this enemy, plays it, and
 * removes the NPC's event. EventComplate turns the tree and pathfinding back on and fades back to
 * the clip saved before the action.
 */
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using EasySelect;
using SensorToolkit;
using Animancer;
using UnityEngine.Rendering;
using Pathfinding;

public class EnemyNPCLookEvent : EnemyEventBase
{
    public BehaviorDesigner.Runtime.BehaviorTree ai;

    public BTSetDataEnemy settingdata;
    public AIPath aipath;
    public AnimancerComponent anim;
    public RangeSensor sensor;

    AnimationClip lastClip;
    // Start is called before the first frame update
    void Start()
    {
        sensor.OnDetected.AddListener(DetectedEvent);
    }

    public void DetectedEvent(GameObject go,Sensor s)
    {
        ExecAction();
    }

    public void ExecAction()
    {
        if (IsStateExecutableEvent() == false)
        {
            return;
        }

        DetectionNPCObject detect = null;
        // Only the first entry of DetectedObjects is examined, which need not be the go passed to
        // DetectedEvent.
        GameObject detected = sensor.DetectedObjects[0];
        if (detected != null)
        {
            detect = detected.GetComponent<DetectionNPCObject>();
        }
        if (detect == null || detect.IsExec() == false)
        {
            return;
        }

        // The clip is stored before the action takes over the Animancer component, so that
        // EventComplate can fade back to it.
        lastClip = anim.States.Current.Clip;
        eventManager.OnEventStart();
        ai.DisableBehavior(true);
        aipath.enabled = false;

        var anims = detect.action.actionDataSet.GetComponentsInChildren<ActionAnimancer>();
        foreach (var ani in anims)
        {
            ani.animTarget = anim;
        }

        var looks = detect.action.actionDataSet.GetComponentsInChildren<ActionDoLookAt>();
        foreach (var look in looks)
        {
            look.customTargetEnabled = true;
            look.customTarget = ai.gameObject.transform;
        }

        detect.action.target = this.gameObject;
        detect.action.Play();
        detect.RemoveEvent();
    }

    public virtual void EventComplate()
    {
        if (isEnabled == false) return;
        eventManager.OnEventEnd();
        ai.EnableBehavior();
        aipath.enabled = true;
        anim.Play(lastClip, 0.2f, FadeMode.FixedSpeed);
    }

}
