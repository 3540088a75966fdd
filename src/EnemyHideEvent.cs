/*
 * Makes the enemy hide in a hiding spot in the player's room and tracks that hide until it
 * completes or is cancelled. On each map change, and on every frame while the encounter checker is
 * READY, it asks HideAreaManager for a hide area. If one is found, it resets the encounter counter
 * and hands hideTarget to SetHidePoint, except under schedule ID 4. The area then sends itself
 * through MessageBroker: a WAIT message starts the event and puts the enemy in HIDE_PLAY, and a
 * SHOW message turns the light and model back on. HideEventComplate or HideEventCanlse return
 * state to NONE and restore the model.
 */
using System;
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using EasySelect;
using Animancer;
using UnityEngine.Rendering;
using DunGen;

public class EnemyHideEvent : EnemyEventBase
{
    public enum HIDE_STATE
    {
        NONE,
        HIDE_PLAY
    }

    public enum HIDE_MODE
    {
        NOMAL,
        FAKEBUG,
    }

    public BehaviorDesigner.Runtime.BehaviorTree ai;

    public GameObject light;

    public Transform hideTarget;

    public GameObject hideModel;

    public DungenCharacter dchara;

    public HIDE_STATE state;
    public HIDE_MODE hideMode;

    /// <summary>
    /// Set by HideEventComplate so that the next READY frame that finds a hide area is used up
    /// without placing a new hide point. The per-frame trigger clears it again.
    /// </summary>
    public bool skip;

    public EnemyEncounterChecker encounter;
    // Start is called before the first frame update
    public void Start()
    {
        // Map-change trigger: it fires only while not chasing, while IsWithNear(dchara, 1) is
        // false and while no hide is running. The enemy is first moved onto the player's current
        // tile, and then the hide point is set.
        SingletonMonoBehaviour<PlayerStateManager>.Instance.mapChecker.onChangeMap
        .Where(x => isEnabled)
        .Where(x => SingletonMonoBehaviour<ScheduleManager>.Instance.GetCurrentSchedule().scheduleID != 4)
        .Where(x => encounter.CheckNotEncountTime())
        .Where(x => (bool)ai.GetVariable("IsChase").GetValue() == false)
        .Where(x => SingletonMonoBehaviour<PlayerStateManager>.Instance.mapChecker.IsWithNear(dchara, 1) == false)
        .Where(x => state == HIDE_STATE.NONE)
        .Subscribe(x => {
            HideAreaObject hide = SingletonMonoBehaviour<HideAreaManager>.Instance.GetInPlyaerHideRoom();
            if (hide != null)
            {
                dchara.SetTile(SingletonMonoBehaviour<PlayerStateManager>.Instance.mapChecker.GetCurrentMapTile());
                encounter.ResetCounter();
                hide.SetHidePoint(hideTarget);
             }
        }).AddTo(gameObject);

        // Per-frame trigger: unlike the map-change trigger, it checks neither state nor the chase
        // flag. It calls ResetCounter and SetHidePoint on each frame that passes the filters.
        this.UpdateAsObservable()
        .Where(x => isEnabled)
        .Where(x => encounter.state == EnemyEncounterChecker.ENCOUNTER_STATE.READY)
        .Where(x => SingletonMonoBehaviour<ScheduleManager>.Instance.GetCurrentSchedule().scheduleID != 4)
            .Subscribe(x => {
               HideAreaObject hide = SingletonMonoBehaviour<HideAreaManager>.Instance.GetPointPlayerRoom();
               if (hide != null)
               {
                    if (skip)
                    {
                        skip = false;
                        return;
                    }
                    encounter.ResetCounter();
                    hide.SetHidePoint(hideTarget);
               }
            }).AddTo(gameObject);

        // A WAIT message starts the hide. hideModel is switched on first and then off again if the
        // area requests it, so its final visibility follows x.hideModel.
        MessageBroker.Default.Receive<HideAreaObject>()
            .Where(x => IsStateExecutableEvent())
            .Where(x => x.state == HideAreaObject.HIDE_STATE.WAIT)
            .Where(x => state == HIDE_STATE.NONE)
            .Subscribe(x => {
                EventStart();
                if (light != null && x.lightOff == true)
                {
                    light.SetActive(false);
                }
                hideModel.SetActive(true);
                if(x.hideModel == true)
                {
                    hideModel.SetActive(false);
                }
                if (x.useMatChange == true)
                {
                    var matChanger = hideModel.GetComponentInChildren<MaterialChanger>();
                    if(matChanger != null)
                    {
                        matChanger.GetMaterials();
                        matChanger.ChangeMaterial();
                    }
                }

                // hideMode is copied from the area so that EventEnd knows whether to start the
                // FAKEBUG timer.
                state = HIDE_STATE.HIDE_PLAY;
                hideMode = x.hideMode;
            }).AddTo(gameObject);
            MessageBroker.Default.Receive<HideAreaObject>()
            .Where(x => x.state == HideAreaObject.HIDE_STATE.SHOW)
            .Where(x => state == HIDE_STATE.HIDE_PLAY)
            .Subscribe(x => {
                if (light != null)
                {
                    light.SetActive(true);
                }
                hideModel.SetActive(true);
            }).AddTo(gameObject);
    }

    /// <summary>
    /// Cancel path: unlike HideEventComplate, it runs in any state, leaves skip false and moves the
    /// enemy with RandomWarp(0).
    /// </summary>
    public void HideEventCanlse(HideAreaObject hao)
    {
        EventEnd();
        state = HIDE_STATE.NONE;
        skip = false;
        hideModel.SetActive(true);
        SingletonMonoBehaviour<WayPointManager>.Instance.RandomWarp(0);
        if (hao != null)
        {
            hao.Reset();
        }
    }

    public void HideEventComplate(HideAreaObject hao)
    {
        // Ignored unless a hide is in progress, so a repeated completion call does nothing.
        if (state != HIDE_STATE.HIDE_PLAY) return;
        Debug.Log("HideEventComplate");
        EventEnd();
        state = HIDE_STATE.NONE;
        skip = true;
        hideModel.SetActive(true);
        if (hao != null)
        {
            hao.Reset();
        }

        //タンスとかでサーモマテリアルに置き換えされちゃってるやつを戻す
        var matChanger = hideModel.GetComponentInChildren<MaterialChanger>();
        if (matChanger != null)
        {
            matChanger.ResetMaterial();
        }
    }

    public void EventStart()
    {
        eventManager.OnEventStart();
        ai.DisableBehavior();
    }

    public void EventEnd()
    {
        Debug.Log("EnemyHideEvent:EventEnd");
        eventManager.OnEventEnd();
        if (light != null)
        {
            light.SetActive(true);
        }
        hideModel.SetActive(true);

        //テレビを見るモードで壊れてた場合のウェイトを入れる
        if (hideMode == HIDE_MODE.FAKEBUG)
        {
            // After 5 seconds, hideMode falls back to NOMAL if it is still FAKEBUG at that moment.
            // The Where filter re-reads the field when the timer fires.
            Observable.Timer(TimeSpan.FromSeconds(5)).Take(1).Where(x => hideMode == HIDE_MODE.FAKEBUG)
                .Subscribe(x => { hideMode = HIDE_MODE.NOMAL; })
                .AddTo(gameObject);
        }
        // 1フレームずらし
        Observable.Return(0).DelayFrame(1)
            .Subscribe(x => {
            ai.EnableBehavior();
            })
            .AddTo(gameObject);
    }

}
