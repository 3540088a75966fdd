/*
 * Opens doors that block the enemy's way. When the ray sensor reports an obstruction, sees at
 * least one object and an event may run, PlayOpenDoorAnim is called. OpenDoor opens the first
 * detected door if it is closed and plays doorOpenSE at the enemy. AnimationComplate ends the
 * event, turns the tree and pathfinding back on, and fades over 0.2 seconds to the run clip while
 * chasing or to the walk clip otherwise.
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
using DarkTonic.MasterAudio;

public partial class EnemyOpenDoorEvent : EnemyEventBase
{
    public BehaviorDesigner.Runtime.BehaviorTree ai;
    public AIPath aipath;

    public AnimancerComponent anim;
    public ClipTransition doorOpenAnim;
    public string doorOpenSE;

    public BTSetDataEnemy settingdata;

    public RaySensor sensor;

    // Start is called before the first frame update
    void Start()
    {
        sensor.OnObstruction.AsObservable()
            .Where(x => IsStateExecutableEvent())
            .Where(x => sensor.DetectedObjects.Count > 0)
            .Subscribe(x => {
                PlayOpenDoorAnim();
            }).AddTo(gameObject);
    }

    public void OpenDoor() {

        // Returns without effect when the sensor currently sees nothing.
        if (sensor.DetectedObjects == null || sensor.DetectedObjects.Count == 0)
        {
            return;
        }
        GameObject detectedObj = sensor.DetectedObjects[0];
        if (detectedObj != null)
        {
            /// ドアのオブジェクトにはフラグがあるか確認
            SelectorDoorObject selector = detectedObj.GetComponent<SelectorDoorObject>();
            if (selector != null)
            {
                // 閉じているドアだけ反応させる、開いているドアはすでに障害物を認識しないタグに切り替わっているので念のため
                if (selector.isOpen == false) {
                    selector.DoorExec(true);
                    MasterAudio.PlaySound3DAtTransform(doorOpenSE, transform);
                }
            }
        }
    }

    // アニメーション完了時に呼ばれる
    public virtual void AnimationComplate()
    {
        if (isEnabled == false) return;
        eventManager.OnEventEnd();
        ai.EnableBehavior();
        aipath.enabled = true;
        // IsChase is read from the behavior tree after it is re-enabled, and it picks the run or
        // walk clip from settingdata.
        if ((bool)ai.GetVariable("IsChase").GetValue())
        {
            anim.Play(settingdata.data.run, 0.2f, FadeMode.FixedSpeed);
        }
        else
        {
            anim.Play(settingdata.data.walk, 0.2f, FadeMode.FixedSpeed);

        }
    }
}
