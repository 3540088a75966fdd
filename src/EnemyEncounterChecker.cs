/*
 * Times how long the enemy goes without chasing; when that time reaches checkTime, it asks the
 * selector to enable one encounter move and marks the state READY. Chasing or being near the
 * player on the map resets the counter. A separate total, cleared only by chasing, feeds
 * CheckNotEncountTime.
 */
using UnityEngine;

using Animancer;
using UniRx;
using UniRx.Triggers;
using BehaviorDesigner.Runtime;
using DunGen;
using System;

//
//エンカウントチェック
//
public class EnemyEncounterChecker : EnemyEventBase
{
    public EnemyEncounterChecker.ENCOUNTER_STATE state;
    public BehaviorTree ai;     //AI
    public DungenCharacter dchara;

    public float checkTime = 10.0f;

    [SerializeField]
    float notEncounterTime;     //接触していない時間
    [SerializeField]
    float notEncounterTimeTotal;    //通算で接触していない時間

    public EnemyEncountEventSelector eventSelector;

    // Use this for initialization
    public void Start()
    {
        state = ENCOUNTER_STATE.COUNT;
        this.UpdateAsObservable()
            .Where(x=> !(bool)ai.GetVariable("IsChase").GetValue())
            .Where(x=> IsStateExecutableEvent())
            .Subscribe(x =>
            {
                // Both timers advance only on frames where IsChase is false and the base class
                // allows events.
                notEncounterTime += Time.deltaTime;
                notEncounterTimeTotal += Time.deltaTime;

                // Being near the player on the map resets the counter, so no move is chosen while
                // the player is close.
                if(SingletonMonoBehaviour<PlayerStateManager>.Instance.mapChecker.IsWithNear(dchara))
                {
                    ResetCounter();
                }

                if (notEncounterTime >= checkTime)
                {
                    // Clamping holds the value at checkTime, so until something resets it the
                    // lottery reruns on every qualifying frame and state stays READY.
                    notEncounterTime = checkTime;
                    eventSelector.SelectEvent();
                    state = ENCOUNTER_STATE.READY;
                }
            })
            .AddTo(gameObject);

        this.UpdateAsObservable()
            .Where(x => (bool)ai.GetVariable("IsChase").GetValue())
            .Subscribe(x =>
            {
                ResetCounter();
                // The running total is cleared only here, not by ResetCounter.
                notEncounterTimeTotal = 0.0f;
            })
            .AddTo(gameObject);
    }

    /// <summary>
    /// カウンタリセット
    /// </summary>
    public void ResetCounter()
    {
        state = ENCOUNTER_STATE.COUNT;
        notEncounterTime = 0.0f;
    }

    /// <summary>
    /// 見失っていた時間をチェック
    /// </summary>
    /// <returns></returns>
    public bool CheckNotEncountTime()
    {
        // With the default checkTime of 10, this returns true once more than 5 seconds outside a
        // chase have passed since the last chase.
        if (notEncounterTimeTotal > (checkTime/2.0f))
        {
            return true;
        }
        return false;
    }

    public void UpdateCheckTime(float val)
    {
        checkTime = val;
    }

    public void Debug()
    {
        // The next qualifying frame pushes the counter past checkTime and runs the selection,
        // unless the near-player check resets it first.
        notEncounterTime = checkTime;
    }

    public enum ENCOUNTER_STATE
    {
        COUNT,
        READY
    }

}
