/*
 * Builds a title scene under one inactive root, wiring the settings view, the save reflector, the
 * preference writers, the cursor and a wake-up action set, then switches the root on and runs one
 * frame. The tests drive it only through button presses and EngineLoop.Step frame counts. They
 * check saved values, the current language, cursor visibility, panel alphas and the HUD. Whether a
 * setting was saved before the build decides whether the first frame writes it or keeps the stored
 * value.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Xunit;

public class Job01_TitleScreen : EngineTest
{
    TitleScene title;
    TitleSceneSystem system;
    GameObject hud;

    void Build(bool savedBefore)
    {
        // A new GUID folder for each build gives every test an empty ES3 store, so saves from
        // other tests or earlier runs cannot be read.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "job01", System.Guid.NewGuid().ToString());
        // The key is BRABETRO_SETTING_ followed by the setting's saveKey, the same key the asserts
        // read back.
        if (savedBefore) ES3.Save<int>("BRABETRO_SETTING_Language", 0);
        var root = new GameObject("Title");
        // The root stays inactive while references are assigned, so its components start only
        // after every field is set, when the root is activated below.
        root.SetActive(false);
        root.AddComponent<RectTransform>();
        root.AddComponent<Canvas>();
        var sv = Make<BRABETROSettingViewManager>("Setting", root);
        sv.canvas = sv.gameObject.AddComponent<CanvasGroup>();
        sv.canvas.alpha = 0;
        var lang = Make<BRABETROSettingButton>("Lang", sv.gameObject);
        lang.settingData = ScriptableObject.CreateInstance<BRABETROSettingData>();
        lang.settingData.saveKey = "Language";
        lang.settingData.settingCategory = BRABETROSettingDataBase.CATEGORY.Language;
        // There are two language choices: the first keeps the default saveKeyValue and the second
        // stores 1.
        lang.settingData.infoData = new List<BRABETROSettingInfo> { new BRABETROSettingInfo(), new BRABETROSettingInfo { saveKeyValue = 1 } };
        lang.titleLabel = lang.buttonLabel = lang.gameObject.AddComponent<Text>();
        lang.button = lang.gameObject.AddComponent<Button>();
        sv.buttonList.Add(lang);
        var tab = sv.initShowView = Make<BRABETROCategoryButton>("Tab", sv.gameObject);
        (tab.data, tab.titleLabel, tab.button) = (ScriptableObject.CreateInstance<BRABETROCategoryData>(), tab.gameObject.AddComponent<Text>(), tab.gameObject.AddComponent<Button>());
        (tab.img, tab.targetView) = (tab.gameObject.AddComponent<Image>(), new GameObject("TabView"));

        system = Make<TitleSceneSystem>("System", root);
        system.settingView = sv;
        var save = system.saveRef = system.gameObject.AddComponent<SaveDataReflect>();
        (save.settingView, save.volume) = (sv, system.gameObject.AddComponent<Volume>());
        system.pwrite = Make<PlayerprefsIntWrite>("W1", root);
        (system.pwrite.key, system.pwrite.value) = ("StreamerFlg", 1);
        system.oyaziFlg = Make<PlayerprefsIntWrite>("W2", root);
        system.blackView = Make<CanvasGroup>("Black", root);

        title = Make<TitleScene>("TitleScene", root);
        title.view = Make<CanvasGroup>("View", root);
        var v = title.view.gameObject;
        (title.startButton, title.skipButton, title.settingButton, title.quitButton) = (Make<Button>("Start", v), Make<Button>("Skip", v), Make<Button>("Setting", v), Make<Button>("Quit", v));
        title.settingView = sv;
        hud = new GameObject("HUD");
        // The HUD is hidden while the title shows and is brought back by the wake-up set's
        // ActionSetActive step.
        title.tilteViewHideObjects = new[] { hud };
        title.cursorManager = Make<BRABETROCursorManager>("Cursor", root);
        var puck = title.cursorManager.virtualCursor = Make<RewiredVirtualCursor>("Puck", root);
        puck.cg = puck.gameObject.AddComponent<CanvasGroup>();
        title.wakeupAction = Make<AIActionManager>("Wakeup", root);
        var set = title.wakeupAction.gameObject.AddComponent<AIActionDataSet>();
        var show = Make<ActionSetActive>("Show", set.gameObject);
        show.setTarget = hud;
        set.actionData.Add(show);
        title.wakeupAction.actionDataSet = set;
        root.SetActive(true);
        EngineLoop.Step();
    }

    [Fact]
    public void FirstRunWritesSettingsThenStartFadesTitleAndWakesUp()
    {
        Build(false);
        Assert.Equal(1, ES3.Load<int>("BRABETRO_SETTING_Language"));
        Assert.Equal("Japanese", I2.Loc.LocalizationManager.CurrentLanguage);
        Assert.Equal(1, ES3.Load<int>("StreamerFlg"));
        Assert.False(hud.activeSelf);
        Assert.True(Cursor.visible);
        // 95 frames are enough for the black cover to finish and deactivate, and the buttons are
        // pressed only after that.
        EngineLoop.Step(95);
        Assert.False(system.blackView.gameObject.activeSelf);

        Assert.True(title.settingButton.Press());
        Assert.Equal(1f, title.settingView.canvas.alpha);
        Assert.True(title.quitButton.Press());
        Assert.True(Application.quitRequested);

        Assert.True(title.startButton.Press());
        EngineLoop.Step(31);
        Assert.Equal(0f, title.view.alpha);
        Assert.True(hud.activeSelf);
        // Once the start has been accepted, the start button refuses any further press.
        Assert.False(title.startButton.Press());
    }

    [Fact]
    public void LaterRunKeepsSavedSettings()
    {
        // The language was saved as 0 before building, so the first frame must keep it rather than
        // write 1.
        Build(true);
        Assert.Equal(0, ES3.Load<int>("BRABETRO_SETTING_Language"));
    }
}
