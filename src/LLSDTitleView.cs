/*
 * Controls the title screen: a root canvas group holding the maker logo, title and error panels.
 * UpdateView switches between LLSD_VIEW_STATE states with half-second fades, or a three-second
 * fade for the error panel. Each state change also sets cursor visibility through
 * PlayerStateManager and fires a UnityEvent; TITLE starts the bgmName playlist in MasterAudio and
 * HIDE stops it. The three menu buttons forward clicks to their UnityEvents only while state is
 * TITLE and isButtonLock is false. Start locks them, so a caller must call ButtonLock(false)
 * before the menu reacts.
 */
using DG.Tweening;
using DarkTonic.MasterAudio;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LLSDTitleView : MonoBehaviour {

    public enum LLSD_VIEW_STATE {
        HIDE        = 0,
        MAKER       = 1,
        TITLE       = 2,
        LOAD        = 3,
        ERROR       = 100,
    }

    public LLSD_VIEW_STATE state;

    public bool isButtonLock;

	public CanvasGroup viewRoot;
    public CanvasGroup viewTitle;
    public CanvasGroup viewMakerLogo;
    public CanvasGroup viewTitleError;

    public Button newGameButton;
    public Button loadButton;
    public Button quitButton;

    public string bgmName = "LLSDTitleBGM";

    public UnityEvent newGameEvent;
    public UnityEvent loadEvent;
    public UnityEvent quitEvent;

    public UnityEvent onHide;
    public UnityEvent onMakerLogo;
    public UnityEvent onTitle;

    // Use this for initialization
    void Start () {

        ButtonLock(true);

        // Both filters are checked at click time, so a click during the logo, the error view or a
        // lock is dropped rather than queued. AddTo ends the subscription with this GameObject.
        newGameButton.OnClickAsObservable().Where(x => state == LLSD_VIEW_STATE.TITLE).Where(x => isButtonLock == false).Subscribe(x => {
            newGameEvent.Invoke();
        }).AddTo(this.gameObject);

        loadButton.OnClickAsObservable().Where(x => state == LLSD_VIEW_STATE.TITLE).Where(x => isButtonLock == false).Subscribe(x => {
            loadEvent.Invoke();
        }).AddTo(this.gameObject);

        quitButton.OnClickAsObservable().Where(x => state == LLSD_VIEW_STATE.TITLE).Where(x => isButtonLock == false).Subscribe(x => {
            quitEvent.Invoke();
        }).AddTo(this.gameObject);
    }

    public void ButtonLock(bool val){
        isButtonLock = val;
        viewRoot.interactable = !val;
    }
	
	public void Show(){
        UpdateView(LLSD_VIEW_STATE.TITLE);
    }

    /// <summary>
    /// Snaps the root out with no fade and touches only the root group, leaving child panels and
    /// audio as they are; unlike UpdateView(HIDE) it fires no onHide.
    /// </summary>
    public void HideRoot(){
        state = LLSD_VIEW_STATE.HIDE;
		viewRoot.alpha = 0.0f;
		viewRoot.interactable = false;
		viewRoot.blocksRaycasts = false;
	}

    public void UpdateView(LLSD_VIEW_STATE updateState) {
        switch (updateState) {
            case LLSD_VIEW_STATE.HIDE: {
                    Hide(viewRoot);
                    Hide(viewTitle);
                    Hide(viewMakerLogo);
                    Hide(viewTitleError);

                    onHide.Invoke();

                    SingletonMonoBehaviour<PlayerStateManager>.Instance.CursorVisible(false);
                    MasterAudio.StopPlaylist(bgmName);
            }
            break;

            case LLSD_VIEW_STATE.MAKER: {
                    Show(viewRoot);
                    Hide(viewTitle);
                    Show(viewMakerLogo);
                    Hide(viewTitleError);

                    onMakerLogo.Invoke();

                    SingletonMonoBehaviour<PlayerStateManager>.Instance.CursorVisible(true);
            }
            break;

            case LLSD_VIEW_STATE.TITLE: {
                    Show(viewRoot);
                    Show(viewTitle);
                    Hide(viewMakerLogo);
                    Hide(viewTitleError);

                    onTitle.Invoke();

                    SingletonMonoBehaviour<PlayerStateManager>.Instance.CursorVisible(true);
                    MasterAudio.StartPlaylist(bgmName);
            }
            break;

            case LLSD_VIEW_STATE.ERROR: {
                    Show(viewRoot);
                    Hide(viewTitle);
                    Hide(viewMakerLogo);
                    Show(viewTitleError, 3.0f);

                    onTitle.Invoke();

                    SingletonMonoBehaviour<PlayerStateManager>.Instance.CursorVisible(true);
                }
                break;
        }

        // state is written after the switch, so handlers invoked inside it still see the previous
        // state.
        state = updateState;
    }

    public void ShowErrorTitle() {
        UpdateView(LLSD_VIEW_STATE.ERROR);
    }

    public void Show(CanvasGroup targetView, float fadeTime = 0.5f) {
        // The root's interactable flag is left to ButtonLock; only child groups are toggled here.
        if(viewRoot != targetView) {
            targetView.interactable = true;
        }
        targetView.blocksRaycasts = true;

        // A fade still running from the last change must not carry on past this one.
        targetView.DOKill();
        targetView.DOFade(1, fadeTime);
    }

    public void Hide(CanvasGroup targetView, float fadeTime = 0.5f) {
        if (viewRoot != targetView) {
            targetView.interactable = false;
        }
        targetView.blocksRaycasts = false;

        targetView.DOKill();
        targetView.DOFade(0, fadeTime);
    }
}
