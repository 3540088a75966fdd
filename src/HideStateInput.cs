/*
 * Turns a press of the Rewired button named by hideToExitKey on player 0 into a true value on
 * onKeyDownEvent, but only while input is enabled.
 */
using System;
using Rewired;
using UniRx;
using UnityEngine;

public class HideStateInput : MonoBehaviour
{

    private Player pl;
    [SerializeField] private bool isInput = false;

    public string hideToExitKey = "Interact";

    public Subject<bool> onKeyDownEvent = new Subject<bool>();

    private bool onChangeState = false;
    void Start()
    {
        pl = Rewired.ReInput.players.GetPlayer(0);   
    }

    /// <summary>
    /// Input turns on delayFrame frames later (1 by default); onChangeState makes repeat calls
    /// during that wait do nothing.
    /// </summary>
    public void InputEnabled(int delayFrame = 1)
    {
        if (onChangeState) return;
        onChangeState = true;

        Observable.Return(0).DelayFrame(delayFrame)
            .Subscribe(x =>
            {
                isInput = true;
                onChangeState = false;
            }).AddTo(gameObject);
    }

    public void InputDisable()
    {
        // Ignored while an enable is pending, so a disable during the delay is dropped and input
        // still turns on.
        if (onChangeState) return;
        onChangeState = false;

        isInput = false;
    }

    void Update()
    {
        if (isInput)
        {
            if (pl.GetButtonDown(hideToExitKey))
            {
                onKeyDownEvent.OnNext(true);
            }
        }
    }
}
