/*
 * Builds a settings view with two category tabs, each owning a page, and places two option buttons
 * and a volume slider on those pages. The first test checks that the view opens on pause, applies
 * the choices and saves them on close. Option makes each cycling button from a list of terms,
 * where a term's index is its saved value. The second test starts from saved values to check
 * clamping, wrap-around and reset to defaults.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job04_Settings : EngineTest
{
    BRABETROSettingViewManager sv;
    BRABETROCategoryButton[] tabs = new BRABETROCategoryButton[2];
    BRABETROSettingButton shadow, lang;
    BRABETROSettingSlider bgm;

    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own empty save folder.
    /// </summary>
    public Job04_Settings() => Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "job04", System.Guid.NewGuid().ToString());

    void Build()
    {
        var root = new GameObject("Settings");
        // The root stays inactive until all fields are wired, so the components start with
        // complete references.
        root.SetActive(false);
        sv = Make<BRABETROSettingViewManager>("View", root);
        sv.canvas = Make<CanvasGroup>("Canvas", root);
        sv.canvas.alpha = 0;
        for (int i = 0; i < 2; i++)
        {
            var t = tabs[i] = Make<BRABETROCategoryButton>("Tab" + i, sv.canvas.gameObject);
            t.data = ScriptableObject.CreateInstance<BRABETROCategoryData>();
            (t.data.categoryID, t.data.categoryTitle) = (i, i == 0 ? "Graphics" : "Sound");
            (t.titleLabel, t.button, t.img, t.targetView) = (Make<Text>(null, t.gameObject), Make<Button>(null, t.gameObject), Make<Image>(null, t.gameObject), new GameObject("Page" + i));
            t.targetView.transform.SetParent(sv.canvas.transform);
        }
        // Tab 0 is shown first, so only the Graphics page is active when the view opens.
        sv.initShowView = tabs[0];
        Make<EasySelect.EasySelectLangManagerBase>();
        shadow = Option("Shadow", BRABETROSettingDataBase.CATEGORY.Shadow, "High", "Middle", "Low");
        lang = Option("Language", BRABETROSettingDataBase.CATEGORY.Language, "English", "Japanese");
        bgm = Make<BRABETROSettingSlider>("BGM", tabs[1].targetView);
        bgm.settingData = ScriptableObject.CreateInstance<BRABETROSliderData>();
        (bgm.settingData.saveKey, bgm.settingData.settingCategory, bgm.settingData.maxValue, bgm.settingData.defaultValue) = ("BGM", BRABETROSettingDataBase.CATEGORY.BGMVolume, 1, 0.8f);
        (bgm.titleLabel, bgm.slider) = (Make<Text>(null, bgm.gameObject), Make<Slider>(null, bgm.gameObject));
        sv.buttonList.AddRange(new BRABETROCategoryButtonBase[] { shadow, lang, bgm });
        root.SetActive(true);
    }

    BRABETROSettingButton Option(string key, BRABETROSettingDataBase.CATEGORY category, params string[] terms)
    {
        var b = Make<BRABETROSettingButton>(key, tabs[0].targetView);
        b.settingData = ScriptableObject.CreateInstance<BRABETROSettingData>();
        (b.settingData.saveKey, b.settingData.settingCategory) = (key, category);
        // Each term becomes a localized option keyed SETTING/term whose saved value is its index;
        // for Shadow, High is 0, Middle is 1 and Low is 2.
        b.settingData.infoData = terms.Select((t, i) => new BRABETROSettingInfo { settingNameKey = "SETTING/" + t, useLocalized = true, saveKeyValue = i }).ToList();
        (b.titleLabel, b.buttonLabel, b.button) = (Make<Text>(null, b.gameObject), Make<Text>(null, b.gameObject), b.gameObject.AddComponent<Button>());
        return b;
    }

    [Fact]
    public void PauseKeyOpensTabbedMenuWhoseChoicesApplyAndSaveOnClose()
    {
        // The game managers supply the pause handling, and their save reflector is pointed at this
        // view so that closing the view saves it.
        var gm = Job05_GameState.BuildGame();
        Build();
        gm.saveData.settingView = sv;
        Make<MasterAudio>();
        var label = Make<BRABETROCategoryTitleLabel>();
        label.titleLabel = label.gameObject.AddComponent<Text>();
        label.gameObject.AddComponent<FontSizeSetting>().fontSize = FontSizeSetting.FONTSIZE.TITLE;
        Make<SettingManager>().setting = sv;
        var sender = Make<LangSettingSender>();
        lang.onValueChangeEvent.AddListener(sender.Send);
        sv.onSettingViewClose.AddListener(sender.Send);
        EngineLoop.Step();
        gm.state = GameManager.GAME_STATE.PLAY;
        // The Setting key is read from the PLAY state, so the state is set and a frame is run
        // first.
        EngineLoop.Step();

        Rewired.VirtualInput.Press("Setting");
        EngineLoop.Step();
        Assert.Equal(GameManager.GAME_STATE.PAUSE, gm.state);
        Assert.Equal(1f, sv.canvas.alpha);
        Assert.True(tabs[0].targetView.activeSelf && !tabs[1].targetView.activeSelf);
        Assert.Equal(("Graphics", 40), (label.titleLabel.text, label.titleLabel.fontSize));
        Assert.True(shadow.button.Press());
        Assert.Equal("Middle", shadow.buttonLabel.text);
        Assert.True(lang.button.Press());
        // Switching the language re-renders the already chosen shadow option in Japanese.
        Assert.Equal("中", shadow.buttonLabel.text);
        Assert.True(tabs[1].button.Press());
        Assert.True(!tabs[0].targetView.activeSelf && tabs[1].targetView.activeSelf);
        Assert.Equal("Sound", label.titleLabel.text);
        bgm.slider.value = 0.3f;

        // Closing applies and saves the choices: shadow index 1 (Middle) becomes
        // ShadowQuality.HardOnly, and the slider's 0.3 becomes the playlist volume.
        Rewired.VirtualInput.Press("Setting");
        EngineLoop.Step();
        Assert.Equal(GameManager.GAME_STATE.PLAY, gm.state);
        Assert.Equal(0f, sv.canvas.alpha);
        Assert.Equal((ShadowQuality.HardOnly, 0.3f), (QualitySettings.shadows, MasterAudio.PlaylistMasterVolume));
        Assert.Equal((1, 0.3f), (ES3.Load<int>("BRABETRO_SETTING_Shadow"), ES3.Load<float>("BRABETRO_SETTING_BGM")));
    }

    [Fact]
    public void SavedValuesLoadClampedAndOptionsWrap()
    {
        ES3.Save<int>("BRABETRO_SETTING_Shadow", 2);
        // 5 is above the slider's maxValue of 1, so it loads clamped to 1.
        ES3.Save<float>("BRABETRO_SETTING_BGM", 5f);
        Build();
        EngineLoop.Step();
        Assert.Equal(("Low", 1f), (shadow.buttonLabel.text, bgm.slider.value));
        // Next from the last of three options wraps to index 0.
        shadow.Next();
        Assert.Equal(0, sv.GetValue(BRABETROSettingDataBase.CATEGORY.Shadow));
        // ResetValue returns the slider to its defaultValue of 0.8.
        sv.ResetValue();
        Assert.Equal(0.8f, sv.GetValueFloat(BRABETROSettingDataBase.CATEGORY.BGMVolume));
    }
}
