/*
 * The first test runs the player's life end to end: damage shows the uninstaller window, a key
 * brings the window back, and death opens the game-over screen and then the revival video ad. The
 * second test checks how the saved difficulty scales damage and caps healing. The third checks
 * that the progress label names the file whose damage range holds the current loss.
 */
using BehaviorDesigner.Runtime;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class Job08_LifeAndGameOver : EngineTest
{
    [Fact]
    public void DamageShowsTheWindowDeathOpensGameOverAndTheRevivalVideoPlaysToItsEnd()
    {
        var gm = Job05_GameState.BuildGame();
        var life = PlayerStateManager.Instance.life;
        // The window needs its canvas group, label and gaze image before the first step.
        var win = Make<PlayerUninstallerWindow>();
        win.window = Make<CanvasGroup>();
        win.progressLabel = Make<Text>();
        win.gaze = Make<Image>();
        Make<SportsDayLiveManager>().liveAudio = Make<AudioSource>();
        SportsDayLiveManager.Instance.telopText = Make<Text>();
        var enemy = Make<EnemyBase>();
        enemy.ai = enemy.gameObject.AddComponent<BehaviorTree>();
        // IsChase is set to false on the enemy's tree before play starts.
        enemy.ai.SetVariableValue("IsChase", false);
        Make<EnemyManager>().enemy = enemy;
        var over = Make<GameOverView>();
        over.gameOverView = Make<CanvasGroup>();
        over.mixer = new AudioMixer();
        over.gameoverAction = Make<AIActionManager>();
        over.gameoverAction.actionDataSet = Make<AIActionDataSet>();
        // The game-over action set holds one ActionSetActive step, which should switch on the
        // inactive GameOverText object.
        var step = Make<ActionSetActive>("Step", over.gameoverAction.actionDataSet.gameObject);
        step.setTarget = new GameObject("GameOverText");
        step.setTarget.SetActive(false);
        over.gameoverAction.actionDataSet.actionData.Add(step);
        var adGo = new GameObject("Ad");
        adGo.SetActive(false);
        var ad = over.fakeAdManager = adGo.AddComponent<VideoCMManager>();
        ad.videoPlayer = adGo.AddComponent<VideoPlayer>();
        ad.videoPlayer.clip = new VideoClip { length = 2, frameRate = 120 };   // two frames a step: the one five before the end is skipped
        ad.adWindowView = Make<CanvasGroup>();
        ad.adRoot = Make<CanvasGroup>();
        ad.countDownText = Make<Text>();
        bool revived = false;
        ad.adComplate.AddListener(() => revived = true);
        adGo.SetActive(true);
        EngineLoop.Step();
        gm.state = GameManager.GAME_STATE.PLAY;
        enemy.gameObject.SetActive(true);
        EngineLoop.Step();

        // Life goes from 100 to 70 here, and the gaze shows the 30 points lost as a fill of 0.3.
        life.Damage(30);
        Assert.Equal(70f, life.lifeNow);
        Assert.True(win.isShow);
        Assert.Equal(0.3f, win.gaze.fillAmount, 3);
        // The window hides again by itself within 160 steps.
        EngineLoop.Step(160);
        Assert.False(win.isShow);
        // The key handler is added after the window has closed, and pressing its LifeWindow key
        // shows the window again.
        var key = Make<DamageWindowViewInput>();
        key.keyCode = "LifeWindow";
        key.lifeWindow = win;
        EngineLoop.Step();
        Rewired.VirtualInput.Press("LifeWindow");
        EngineLoop.Step();
        Assert.True(win.isShow);

        // An overkill hit of 100 on 70 life kills the player. Time stops, the game-over view
        // shows, its playlist starts, the enemy is switched off, and the ad window stays hidden.
        life.Damage(100);
        EngineLoop.Step();
        Assert.Equal(PlayerStateManager.PLAYER_STATE.DEAD, PlayerStateManager.Instance.state);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(1f, over.gameOverView.alpha);
        Assert.Equal("GameOverBGM", MasterAudio.OnlyPlaylistController.PlaylistName);
        Assert.False(enemy.gameObject.activeSelf);
        Assert.True(step.setTarget.activeSelf);
        Assert.Equal(0f, ad.adWindowView.alpha);

        // The ad manager reaches CONFIRM within 600 steps, even though timeScale is 0, and it
        // shows its window with a visible cursor.
        EngineLoop.Step(600);
        Assert.Equal(VideoCMManager.ADSTATE.CONFIRM, ad.state);
        Assert.Equal(1f, ad.adWindowView.alpha);
        Assert.True(Cursor.visible);
        // The clip lasts two seconds; 30 steps into play the countdown reads 1, and after 90 more
        // adComplate has fired and the state is COMPLATE.
        ad.PlayAD();
        EngineLoop.Step(30);
        Assert.Equal("1", ad.countDownText.text);
        EngineLoop.Step(90);
        Assert.True(revived);
        Assert.Equal(VideoCMManager.ADSTATE.COMPLATE, ad.state);
    }

    [Fact]
    public void SavedDifficultyScalesDamageButNotOverridesAndHealingStopsAtMax()
    {
        // A new temporary directory means Save writes to an empty data path that no other run has
        // touched.
        Application.persistentDataPath = System.IO.Directory.CreateTempSubdirectory().FullName;
        Make<LevelManager>().Save(LevelManager.LEVEL.HARD);
        var life = Make<PlayerLife>();
        EngineLoop.Step();
        life.Damage(20);
        life.DamageOverride(20);
        // On HARD, 100 − 20 × 1.5 − 20 = 50: Damage scales its 20 to 30, while DamageOverride
        // takes exactly 20.
        Assert.Equal(50f, life.lifeNow);
        // Recovering 80 from 50 would reach 130, but life is capped at 100.
        life.Recover(80);
        Assert.Equal(100f, life.lifeNow);
        // With damageEnabled off, Damage leaves life untouched.
        life.damageEnabled = false;
        life.Damage(20);
        Assert.Equal(100f, life.lifeNow);
    }

    [Fact]
    public void DamageNamesTheFileBeingUninstalled()
    {
        var life = Make<PlayerLife>();
        var win = Make<PlayerUninstallerWindow>();
        win.window = Make<CanvasGroup>();
        win.progressLabel = Make<Text>();
        win.gaze = Make<Image>();
        // This entry covers a loss of 20 to 40, so 30 damage on a full life selects save.dat; the
        // label joins deletePath, the file name, two spaces and the percentage.
        win.deleteData.Add(new PlayerUninstallerData { progressValueMin = 20, progressValueMax = 40, deleteFileName = "save.dat" });
        EngineLoop.Step();
        life.Damage(30);
        Assert.Equal(win.deletePath + "save.dat  30%", win.progressLabel.text);
    }
}
