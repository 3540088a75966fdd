/*
 * Moves warpTarget through the current room's warp point when the encounter checker reports READY.
 * While a warp runs, the enemy is taken out of action. Warp progress arrives as broadcast
 * WarpAreaObject messages: WARP pauses the behavior tree and marks the event manager busy, and
 * WARP_COMPLATE or a frame-count timeout restores both. The skip flag links the two halves, so the
 * first encounter trigger after a warp ends is passed over.
 */
using System;
using BehaviorDesigner.Runtime;
using DG.Tweening;
using DunGen;
using SensorToolkit;
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// プレイヤーがエンカウントしたらワープさせる
/// </summary>
public class EnemyWarpEvent : EnemyEventBase
{
    public BehaviorTree ai;
    public Transform warpTarget;
    public DungenCharacter dchara;

    /// <summary>
    /// NONE lets a WARP message start a warp. WARP_PLAY lets WARP_COMPLATE or the timeout end it.
    /// </summary>
    public WARP_STATE state = WARP_STATE.NONE;

    public enum WARP_STATE
    {
        NONE,
        WARP_PLAY
    }

    //ワープさせてよい条件かのチェック、ワープさせてよかったらワープ

    public bool skip;

    public EnemyEncounterChecker encounter;

    /// <summary>
    /// Counts Update frames spent in WARP_PLAY, not seconds. It is zeroed when each warp starts.
    /// </summary>
    [SerializeField]
    int warpEventTime = 0;

    public void Start()
    {
        //エンカウント条件満たしてたらワープ
        this.UpdateAsObservable()
            .Where(x=> encounter.state == EnemyEncounterChecker.ENCOUNTER_STATE.READY)
            .Subscribe(x=> {
                //ウォーポ探査
                var warpArea = SingletonMonoBehaviour<WarpAreaManager>.Instance.
                    GetWarpPointCurrentRoom();
                // With no warp point in the current room nothing happens, and the check repeats
                // every frame while the checker stays READY.
                if (warpArea != null)
                {
                    //スキップできれば
                    if (skip)
                    {
                        // Skip swallows this one trigger and clears itself, without resetting the
                        // encounter counter.
                        skip = false;
                        return;
                    }
                    encounter.ResetCounter();
                    warpArea.Move(warpTarget);
                    Debug.Log("エンカウントイベント：ワープ");
                }
            })
            .AddTo(gameObject);

        //ワープホール作成時に呼び出すと
        MessageBroker.Default.Receive<WarpAreaObject>()
            .Where(x=>IsStateExecutableEvent())
            .Where(x=>x.state == WarpAreaObject.WARP_STATE.WARP)
            .Where(x => this.state == WARP_STATE.NONE)
            .Subscribe(x => {
                // Each listening enemy whose conditions pass reacts to the same broadcast.
                // Requiring own state NONE stops a repeated WARP from restarting the timer
                // mid-warp.
                WarpStart();
                this.state = WARP_STATE.WARP_PLAY;
                warpEventTime = 0;
            })
            .AddTo(gameObject);

        //ワープイベント終了されたら解除
        MessageBroker.Default.Receive<WarpAreaObject>()
            .Where(x => x.state == WarpAreaObject.WARP_STATE.WARP_COMPLATE)
            .Where(x => this.state == WARP_STATE.WARP_PLAY)
            .Subscribe(x =>
            {
                WarpEnd();
                x.ResetState();
                // Makes the next encounter trigger pass without a warp, so the player is not sent
                // straight back.
                skip = true;
                this.state = WARP_STATE.NONE;
            })
            .AddTo(gameObject);

        //ワープ中に時間切れたら
        this.UpdateAsObservable()
            .Where(x=>this.state == WARP_STATE.WARP_PLAY)
            .Subscribe(x => {
                warpEventTime++;
                // Ends the warp on the 2001st frame in WARP_PLAY, which is about 33 seconds at 60
                // fps.
                if (warpEventTime > 2000)
                {
                    Debug.Log("ワープを強制終了させる");
                    WarpEnd();
                    skip = true;
                    this.state = WARP_STATE.NONE;
                }
            })
            .AddTo(gameObject);

    }

    public void WarpStart()
    {
        Debug.Log("ワープ開始");
        eventManager.OnEventStart();
        ai.DisableBehavior();
    }
    public void WarpEnd()
    {
        Debug.Log("ワープ終了");
        eventManager.OnEventEnd();
        ai.EnableBehavior();
    }
}
