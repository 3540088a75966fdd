/*
 * Runs a start menu that leads into a difficulty picker and then loads a scene. The start and skip
 * buttons only choose which scene name the loader will use and cross-fade from the menu group to
 * the level group. Picking a difficulty saves it, fades the level group out and loads the scene
 * when the fade ends. One shared isStart flag gates every button and the per-frame cursor update,
 * so once a level is chosen all further input is ignored.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UniRx;
using UniRx.Triggers;

public class GameStartSceneManager : MonoBehaviour
{
    public CanvasGroup view;
    public CanvasGroup levelView;
    public Button startButton;
    public Button skipButton;
    public Button settingButton;
    public Button quitButton;
    public Button easyButton;
    public Button nomalButton;
    public Button hardButton;
    public Button veryHardButton;
    public Button backButton;

    public string houseSceneName = "GameHouseScene";
    public string gameSceneName = "PlayerSceneNight";
    public BRABETROSettingViewManager settingView;
    public BRABETROCursorManager cursorManager;
    public SceneLoader sceneLoader;
    public SaveDataReflect save;
    /// <summary>
    /// Set only by HideView and never cleared here; every subscription in Start filters on it.
    /// </summary>
    bool isStart;

    void Awake()
    {
    }
    public void Init()
    {
        view.alpha = 1;
        view.blocksRaycasts = true;
        view.interactable = true;
    }
    void Start()
    {
        // Runs before any button is subscribed, so level state is reset before a difficulty can be
        // saved.
        LevelManager.Instance.Reset();
        save.MakeSetting();

        // Start and skip differ only in the scene name written to the loader; nothing loads until
        // a difficulty is chosen in SaveLevel.
        startButton
            .OnClickAsObservable()
            .Where(x => !isStart)
            .Subscribe(x =>
            {
                sceneLoader.loadSceneName = houseSceneName;
                ShowLevelSelectView();
            })
            .AddTo(this.gameObject);
        skipButton
            .OnClickAsObservable()
            .Where(x => !isStart)
            .Subscribe(x =>
            {
                sceneLoader.loadSceneName = gameSceneName;
                ShowLevelSelectView();
            })
            .AddTo(this.gameObject);
        settingButton
            .OnClickAsObservable()
            .Where(x => !isStart)
            .Subscribe(x =>
            {
                settingView.Show();
            })
            .AddTo(this.gameObject);
        quitButton
            .OnClickAsObservable()
            .Where(x => !isStart)
            .Subscribe(x =>
            {
                Application.Quit();
            })
            .AddTo(this.gameObject);
        // Each difficulty button passes its own level to SaveLevel, which ends the menu.
        easyButton
            .OnClickAsObservable()
            .Where(x => !isStart)
            .Subscribe(x =>
            {
                SaveLevel(LevelManager.LEVEL.EASY);
            })
            .AddTo(this.gameObject);
        nomalButton
            .OnClickAsObservable()
            .Where(x => !isStart)
            .Subscribe(x =>
            {
                SaveLevel(LevelManager.LEVEL.NOMAL);
            })
            .AddTo(this.gameObject);
        hardButton
            .OnClickAsObservable()
            .Where(x => !isStart)
            .Subscribe(x =>
            {
                SaveLevel(LevelManager.LEVEL.HARD);
            })
            .AddTo(this.gameObject);
        veryHardButton
            .OnClickAsObservable()
            .Where(x => !isStart)
            .Subscribe(x =>
            {
                SaveLevel(LevelManager.LEVEL.VERY_HARD);
            })
            .AddTo(this.gameObject);
        backButton
            .OnClickAsObservable()
            .Where(x => !isStart)
            .Subscribe(x =>
            {
                ShowMenuView();
            })
            .AddTo(this.gameObject);

        // Keeps the cursor updated every frame until a level is picked.
        this.UpdateAsObservable()
            .Where(x => !isStart)
            .Subscribe(x =>
            {
                cursorManager.UpdateCursor(true);
            })
            .AddTo(this.gameObject);
    }
    public void ShowLevelSelectView()
    {
        // Input flags switch at once, before the fades run, so the fading-out menu stops taking
        // clicks and the level group takes them while it is still fading in.
        view.blocksRaycasts = false;
        view.interactable = false;

        levelView.blocksRaycasts = true;
        levelView.interactable = true;

        // The tweens run one after another: the menu fades to 0 over 0.3 s, then the level group
        // fades to 1 over 0.3 s, 0.6 s in all.
        var seq = DOTween.Sequence();
        seq.Append(view.DOFade(0, 0.3f));
        seq.Append(levelView.DOFade(1, 0.3f));
    }
    public void ShowMenuView()
    {
        // Mirror of ShowLevelSelectView, used by the back button.
        view.blocksRaycasts = true;
        view.interactable = true;

        levelView.blocksRaycasts = false;
        levelView.interactable = false;

        var seq = DOTween.Sequence();
        seq.Append(levelView.DOFade(0, 0.3f));
        seq.Append(view.DOFade(1, 0.3f));
    }
    public void SaveLevel(LevelManager.LEVEL val)
    {
        LevelManager.Instance.Save(val);
        HideView();
    }
    public void HideView()
    {
        // Set first so a second click during the 0.5 s fade can neither save again nor start a
        // second load.
        isStart = true;
        levelView.blocksRaycasts = false;
        levelView.interactable = false;
        // The scene load waits for OnComplete, so it starts only after the level group is fully
        // transparent.
        levelView.DOFade(0, 0.5f).OnComplete(() =>
        {
            sceneLoader.LoadScene();
        });
    }
}
