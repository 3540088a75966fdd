/*
 * Drives a title menu. Start fades the menu out over 0.5 s and plays the wake-up action at once,
 * without waiting for the fade. Settings opens its view, quit exits, and skip only logs. isStart
 * gates only the cursor update, not the buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UniRx;
using UniRx.Triggers;

public class TitleScene : MonoBehaviour
{
    public CanvasGroup view;
    public Button startButton;
    public Button skipButton;
    public Button settingButton;
    public Button quitButton;
    public GameObject[] tilteViewHideObjects;

    public BRABETROSettingViewManager settingView;
    public BRABETROCursorManager cursorManager;
    public AIActionManager wakeupAction;
    bool isStart;

    void Awake()
    {
        // The listed objects are hidden before any Start runs.
        for (int i = 0; i < tilteViewHideObjects.Length; i++)
        {
            tilteViewHideObjects[i].SetActive(false);
        }
    }
    public void Init()
    {
        view.alpha = 1;
        view.blocksRaycasts = true;
        view.interactable = true;
    }
    void Start()
    {
        startButton
            .OnClickAsObservable()
            .Subscribe(x =>
            {
                HideView();
            })
            .AddTo(this.gameObject);
        skipButton
            .OnClickAsObservable()
            .Subscribe(x =>
            {
                Debug.Log("オープニングをスキップ");
            })
            .AddTo(this.gameObject);
        settingButton
            .OnClickAsObservable()
            .Subscribe(x =>
            {
                Debug.Log("設定");
                settingView.Show();
            })
            .AddTo(this.gameObject);
        quitButton
            .OnClickAsObservable()
            .Subscribe(x =>
            {
                Debug.Log("終了");
                Application.Quit();
            })
            .AddTo(this.gameObject);

        this.UpdateAsObservable()
            .Where(x=>!isStart)
            .Subscribe(x =>
            {
                cursorManager.UpdateCursor(true);
            })
            .AddTo(this.gameObject);
    }
    public void HideView()
    {
        isStart = true;
        // The buttons keep their subscriptions, but with raycasts and interaction off they no
        // longer receive clicks.
        view.blocksRaycasts = false;
        view.interactable = false;
        view.DOFade(0, 0.5f);
        wakeupAction.Play();
    }

}
