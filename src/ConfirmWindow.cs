/*
 * A confirm dialog. Start fills in the translated message, hides the panel at zero scale and wires
 * four buttons; each button records its choice in buttonStae and calls SendButtonUpdateEvent. That
 * method locks further clicks, pushes the window to onButtonClick subscribers and starts Hide.
 * Show scales the panel back in and unlocks the buttons only when its tween finishes. Both tweens
 * ignore time scale, so they also play while the game is paused.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using DG.Tweening;
using I2.Loc;
using UniRx.Triggers;

/// <summary>
/// Ease and duration in seconds for one scale tween, set in the inspector.
/// </summary>
[System.Serializable]
public class TweenSetting
{
    public Ease ease;
    public float time;
}

public class ConfirmWindow : MonoBehaviour {
	public Subject<ConfirmWindow> onButtonClick = new Subject<ConfirmWindow>();
    public enum BUTTON_STATE
    {
        NONE,
        YES,
        NO,
        OK,
        CANSEL
    }

    public CanvasGroup window;
    public GameObject messageWindow;
    public TweenSetting showSetting;
    public TweenSetting hideSetting;

    [TermsPopup("SYSTEM")]
    public string messageTextKey;
    public Text messageText;

    public Button yesButton;
    public Button noButton;
    public Button canselButton;
    public Button okButton;

    public BUTTON_STATE buttonStae;


    public bool buttonEnabled = true;

	// Use this for initialization
	void Start () {
		messageText.text = SingletonMonoBehaviour<EasySelect.EasySelectLangManagerBase>.Instance.GetTranslation (messageTextKey);

        buttonStae = BUTTON_STATE.NONE;

        // The Where filter drops clicks while buttonEnabled is false, so after one click no other
        // is reported until Show's tween completes.
        yesButton.OnClickAsObservable ()
            .Where(x=>buttonEnabled)
			.Subscribe (x => {
                buttonStae = BUTTON_STATE.YES;
                SendButtonUpdateEvent();
			}).AddTo(this.gameObject);

        noButton.OnClickAsObservable ()
            .Where(x=>buttonEnabled)
            .Subscribe (x => {
                buttonStae = BUTTON_STATE.NO;
                SendButtonUpdateEvent();

            }).AddTo(this.gameObject);

        okButton.OnClickAsObservable ()
            .Where(x=>buttonEnabled)
            .Subscribe (x => {
                buttonStae = BUTTON_STATE.OK;
                SendButtonUpdateEvent();
            }).AddTo(this.gameObject);

        canselButton.OnClickAsObservable ()
            .Where(x=>buttonEnabled)
            .Subscribe (x => {
                buttonStae = BUTTON_STATE.CANSEL;
                SendButtonUpdateEvent();
            }).AddTo(this.gameObject);

        // 初期化処理
		messageWindow.transform.localScale = Vector3.zero;

	}

    void SendButtonUpdateEvent()
    {
        // Cleared before OnNext, so subscribers and any click during the hide tween already see
        // the buttons locked.
        buttonEnabled = false;
        onButtonClick.OnNext(this);
        Hide();
    }

	public void Show()
	{
        window.alpha = 1.0f;
        window.blocksRaycasts = true;
        window.interactable = true;
		messageWindow.transform.DOScale (Vector3.one, showSetting.time ).SetEase(showSetting.ease).SetUpdate (true).OnComplete (()=>{
			window.blocksRaycasts = true;
			window.interactable = true;
            window.alpha = 1.0f;
            buttonStae = BUTTON_STATE.NONE;
            buttonEnabled = true;
        });
	}

	public void Hide()
	{
		// Input stops at once, but alpha goes to zero only after the panel has shrunk.
		window.blocksRaycasts = false;
		window.interactable = false;
		messageWindow.transform.DOScale (Vector3.zero, hideSetting.time ).SetEase(hideSetting.ease).SetUpdate(true).OnComplete (()=>{
			window.alpha = 0.0f;
		});
	}
}
