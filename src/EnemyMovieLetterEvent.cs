/*
 * Shows a movie-letter screen when the enemy starts chasing and hides it when the chase ends. One
 * observer on ai.isChase calls Show when the flag turns true while state is WAIT. Show rolls
 * against execRate and, on success, stops the behavior tree, plays aiAction, shows the letter and
 * moves to SHOW. The other observer hides the letter and returns to WAIT when the flag turns false
 * during SHOW. Hide sets the HIDE state, which neither observer acts on.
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

public class EnemyMovieLetterEvent : EnemyEventBase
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
    
    public MovieLetterGUI movieLetter;
    public float execRate = 100;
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

        this.ObserveEveryValueChanged(x => ai.isChase)
            .Where(x => state == STATE.SHOW)
            .Where(x => x == false)
            .Subscribe(x => {
                movieLetter.Hide();
                state = STATE.WAIT;
            }).AddTo(gameObject);

    }

    public void Show()
    {
        if(UnityEngine.Random.Range(0f, 100f) <= execRate)
        {
            StartEvent();
            movieLetter.Show();
            state = STATE.SHOW;
        }
    }

    public void Hide()
    {
        movieLetter.Hide();
        state = STATE.HIDE;
    }

    public void StartEvent()
    {
        Debug.Log("ムービーイベント");
        eventManager.OnEventStart();
        bt.DisableBehavior();
        aiAction.Play();
    }

    /// <summary>
    /// Of the calls in this class, only EventEnd re-enables the behavior tree; the chase-end
    /// observer does not call it.
    /// </summary>
    public void EventEnd()
    {
        eventManager.OnEventEnd();
        bt.EnableBehavior();
    }
}
