/*
 * Runs a help panel that can start shown or hidden, fades in and out, and closes by button or by a
 * Rewired key. Close input counts only while isShow is true. Hide clears isShow at once, so input
 * is ignored from the start of the fade-out. Quick versions switch at once, and every path fires
 * the matching show or hide event.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UniRx;
using UniRx.Triggers;
using Rewired;

public class HelpView : MonoBehaviour
{


    public CanvasGroup view;

    public bool isShow;

    public float fadeTime = 0.5f;

    public enum START_STATE { HIDE,SHOW}

    public START_STATE startState;

    public Button closeButton;

    public string closeButtonKey = "Enter";

    public UnityEngine.Events.UnityEvent onShowEvent;

    public UnityEngine.Events.UnityEvent onHideEvent;

    public Rewired.Player _pl;


    public bool isSkipMode = false;


    void Start()
    {
        // Rewired player 0 is the only player whose input is read.
        _pl = ReInput.players.GetPlayer(0);

        // The starting state is applied with the quick versions, so no fade plays on load.
        switch (startState)
        {
            case START_STATE.HIDE:
                QuickHide();
                break;
            case START_STATE.SHOW:
                QuickShow();

                break;
        }

        closeButton.OnClickAsObservable().Where(x => isShow).Subscribe(x => {

            Hide();
        }).AddTo(this.gameObject);

        this.UpdateAsObservable().Where(x => isShow).Subscribe(x => {

            // closeButtonKey is a Rewired action name polled each frame.
            if (_pl.GetButtonDown(closeButtonKey))
            {
                Hide();

            }

        }).AddTo(this.gameObject);


    }

    public void QuickShow()
    {
        
        view.blocksRaycasts = true;
        view.interactable = true;
        isShow = true;
        view.alpha = 1;
        onShowEvent.Invoke();

    }

    public void QuickHide()
    {
        view.blocksRaycasts = false;
        view.interactable = false;
        isShow = false;
        view.alpha = 0;
        onHideEvent.Invoke();
    }


    public void Show()
    {
        // In skip mode, Show fades nothing in and instead quick-hides one frame later, so
        // onHideEvent fires and onShowEvent does not.
        if (isSkipMode)
        {
            Observable.Return(1).DelayFrame(1).Subscribe(x => {
                QuickHide();
                
            }).AddTo(this.gameObject);

            return;
        }

        view.blocksRaycasts = true;
        view.interactable = true;
        isShow = true;
        // Alpha restarts at 0 so the fade runs the full fadeTime. The panel takes input and fires
        // onShowEvent before the fade ends.
        view.alpha = 0;
        view.DOFade(1, fadeTime);
        onShowEvent.Invoke();
    }
    public void Hide()
    {
        // Alpha is forced to 1, so Hide during a fade-in jumps to full before fading out.
        // isShow drops at once, so the close key and button don't start another fade during it.
        isShow = false;
        view.alpha = 1;
        view.DOFade(0, fadeTime).OnComplete(()=> {

            // Input stays blocked until the fade ends.
            view.blocksRaycasts = false;
            view.interactable = false;
            onHideEvent.Invoke();

        });
    }



}
