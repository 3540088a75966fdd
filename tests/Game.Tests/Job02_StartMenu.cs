/*
 * Drives the start menu through its buttons. A saved level is loaded, Skip picks the night scene,
 * Start swaps the menu for the level panel and Back returns to the menu. A level choice then saves
 * the level and loads the game scene after a fade. The last part checks that LevelObject
 * components outside the saved level are destroyed.
 */
using System.IO;
using Michsky.LSS;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class Job02_StartMenu : EngineTest
{
    [Fact]
    public void DifficultySavesLevelAndLoadsPickedSceneAfterFade()
    {
        // A fresh GUID folder keeps this ES3 store separate from the other tests.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "job02", System.Guid.NewGuid().ToString());
        ES3.Save<int>(LevelManager.SAVE_KEY, 3);
        string loaded = null;
        // Recording the loaded scene's name shows when the delayed load happens, not just whether
        // it happens.
        SceneManager.sceneLoaded += (s, m) => loaded = s.name;
        Make<LevelManager>();
        var m = Make<GameStartSceneManager>();
        m.view = Make<CanvasGroup>("Menu");
        m.levelView = Make<CanvasGroup>("Level");
        (m.levelView.alpha, m.levelView.interactable) = (0, false);
        GameObject v = m.view.gameObject, l = m.levelView.gameObject;
        (m.startButton, m.skipButton, m.settingButton, m.quitButton) = (Make<Button>("Start", v), Make<Button>("Skip", v), Make<Button>("Setting", v), Make<Button>("Quit", v));
        (m.easyButton, m.nomalButton, m.hardButton, m.veryHardButton, m.backButton) = (Make<Button>("E", l), Make<Button>("N", l), Make<Button>("H", l), Make<Button>("VH", l), Make<Button>("Back", l));
        m.cursorManager = Make<BRABETROCursorManager>();
        var canvas = Make<Canvas>().gameObject;
        canvas.AddComponent<RectTransform>();
        m.cursorManager.virtualCursor = Make<RewiredVirtualCursor>("Puck", canvas);
        m.cursorManager.virtualCursor.cg = m.cursorManager.virtualCursor.gameObject.AddComponent<CanvasGroup>();
        m.sceneLoader = Make<SceneLoader>();
        m.sceneLoader.loadManager = Make<LoadingScreenManager>();
        m.save = Make<SaveDataReflect>();
        (m.save.settingView, m.save.volume) = (Make<BRABETROSettingViewManager>(), Make<Volume>());
        EngineLoop.Step();
        Assert.Equal(LevelManager.LEVEL.NOMAL, LevelManager.Instance.Load());

        Assert.True(m.skipButton.Press());
        Assert.Equal("PlayerSceneNight", m.sceneLoader.loadSceneName);
        Assert.False(m.startButton.Press());
        // Forty frames cover the cross-fade between the menu and the level panel.
        EngineLoop.Step(40);
        Assert.Equal((0f, 1f), (m.view.alpha, m.levelView.alpha));
        Assert.True(m.backButton.Press());
        EngineLoop.Step(40);
        Assert.True(m.startButton.Press());
        EngineLoop.Step(40);
        Assert.True(m.hardButton.Press());
        // After a level is chosen, the other level buttons no longer respond.
        Assert.False(m.easyButton.Press());
        Assert.Equal(LevelManager.LEVEL.HARD, LevelManager.Instance.Load());
        // The load waits for the fade: nothing has loaded after 25 frames, and the scene is there
        // by 35.
        EngineLoop.Step(25);
        Assert.Null(loaded);
        EngineLoop.Step(10);
        Assert.Equal("GameHouseScene", loaded);

        // The loaded scene keeps only what its level allows.
        Make<LevelManager>();
        var nomalOnly = Make<LevelObject>();
        nomalOnly.targetLevel = LevelManager.LEVEL.NOMAL;
        var upToHard = Make<LevelObject>();
        upToHard.targetLevel = LevelManager.LEVEL.HARD;
        EngineLoop.Step();
        // == null is needed because a destroyed UnityEngine.Object compares equal to null only
        // through its overloaded operator; Assert.Null would still see the object.
        Assert.True(nomalOnly == null);
        Assert.True(upToHard != null);
    }
}
