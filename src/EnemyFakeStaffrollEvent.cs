/*
 * Runs a staff-roll event when the enemy starts chasing. One observer on ai.isChase calls Show
 * when the flag turns true while state is WAIT. The other observer closes the roll, resets the
 * music and returns to WAIT when the flag turns false while state is SHOW. Show rolls against
 * execRate and, on success, stops the behavior tree, plays aiAction, starts the roll's music and
 * moves to SHOW. Hide ends the roll in the HIDE state, and neither observer reacts to that state.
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

public class EnemyFakeStaffrollEvent : EnemyEventBase
{
    public enum STATE
    {
        WAIT,
        SHOW,
        HIDE,
    }

    public EnemyBase ai;
    public BehaviorDesigner.Runtime.BehaviorTree bt;
    public AIActionManager aiAction;
    public AnimancerComponent anim;

    public EndrollSystem endroll;
    /// <summary>
    /// Percent chance checked in Show. Random.Range(0f, 100f) never exceeds 100, so 100 makes every
    /// trigger fire, while 0 fires only on a draw of exactly 0.
    /// </summary>
    public float execRate= 100;
    public STATE state;
    AnimancerState tmpState;

    // Start is called before the first frame update
    public void Start()
    {
        state = STATE.WAIT;


        this.ObserveEveryValueChanged(x => ai.isChase)
            .Where(x => SingletonMonoBehaviour<EnemyVersionManager>.Instance.CurrentVersion() >= EnemyVersionManager.VERSION.UPDATE2)
            .Where(x => ai.isPlayerRun == false)
            .Where(x => IsStateExecutableEvent())
            .Where(x => x == true)
            .Where(x => state == STATE.WAIT)
            .Subscribe(x => {
                Show();
            }).AddTo(gameObject);

        // A chase that lost the execRate roll never reaches this cleanup, because state stayed
        // WAIT.
        this.ObserveEveryValueChanged(x => ai.isChase)
            .Where(x => state == STATE.SHOW)
            .Where(x => x == false)
            .Subscribe(x => {
                endroll.EndrollComplate();
                endroll.endrollCanvas.alpha = 0f;
                endroll.endrollCanvas.blocksRaycasts = false;
                SingletonMonoBehaviour<GameManager>.Instance.BGMReset();
                state = STATE.WAIT;
            }).AddTo(gameObject);

    }


    public void Show()
    {
        if (UnityEngine.Random.Range(0f, 100f) <= execRate)
        {
            StartEvent();
            endroll.StartBGM(false);
            SingletonMonoBehaviour<GameManager>.Instance.BGMPlay(endroll.playListName);
            state = STATE.SHOW;
        }
    }

    public void Hide() {
        endroll.EndrollComplate();
        endroll.endrollCanvas.alpha = 0f;
        endroll.endrollCanvas.blocksRaycasts = false;
        SingletonMonoBehaviour<GameManager>.Instance.BGMReset();
        state = STATE.HIDE;
    }

    public void StartEvent()
    {
        Debug.Log("ムービーイベント");
        eventManager.OnEventStart();
        bt.DisableBehavior();
        aiAction.Play();
    }

    public void EventEnd()
    {
        eventManager.OnEventEnd();
        bt.EnableBehavior();
    }
}
