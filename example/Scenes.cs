// The scenes as the editor would hold them: objects from the real classes, fields wired as the inspector would wire
// them, editor-set listeners added in code. Art (sprites, fonts, the renderer asset) is a blank placeholder.
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using EasySelect;
using ECM.Components;
using I2.Loc;
using SensorToolkit;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using CATEGORY = BRABETROSettingDataBase.CATEGORY;

static partial class Program
{
    /// <summary>
    /// Roots built since the last Activate. Root adds each one inactive, and Activate switches them
    /// all on and then empties the list, so every scene build starts with an empty list.
    /// </summary>
    static readonly List<GameObject> roots = new List<GameObject>();

    // Scene roots stay inactive until the whole scene is wired, so Awake sees the fields set, as in a loaded scene.
    static GameObject Root(string name)
    {
        var go = new GameObject(name);
        // Deactivated before any component is added, so no component on this root or its children
        // runs Awake until Activate turns the root on.
        go.SetActive(false);
        roots.Add(go);
        return go;
    }

    static Transform Node(string name, Component parent)
    {
        var go = new GameObject(name);
        // Passing false keeps the child's default local position, rotation and scale, so it sits
        // at the parent's origin.
        go.transform.SetParent(parent.transform, false);
        return go.transform;
    }

    /// <summary>
    /// Each call makes its own child object, so two components added under one name, such as the
    /// two "Action" steps, end up on separate objects.
    /// </summary>
    static T Add<T>(string name, Component parent) where T : Component => Node(name, parent).gameObject.AddComponent<T>();

    static CanvasGroup Canvas(string name, float alpha)
    {
        GameObject go = Root(name);
        go.AddComponent<RectTransform>();
        go.AddComponent<Canvas>();
        var group = go.AddComponent<CanvasGroup>();
        // A canvas built at alpha 0 neither takes input nor blocks raycasts. SettingCanvas starts
        // this way and stays unclickable until something raises it; CursorCanvas at 1 is shown and
        // interactive.
        group.alpha = alpha; group.interactable = group.blocksRaycasts = alpha > 0;
        return group;
    }

    // A Text; with an I2 term it gets the LocalizeText that translates it.
    static Text Label(Component parent, string name, string text, string term = null)
    {
        var label = Add<Text>(name, parent);
        label.text = text;
        if (term != null)
        {
            var localize = label.gameObject.AddComponent<LocalizeText>();
            // The LocalizeText is given the Text to write into and the I2 term to look up.
            localize.label = label; localize.key = term;
        }
        return label;
    }

    static Button MakeButton(Component parent, string name, string term)
    {
        var button = Add<Button>(name, parent);
        // The caption is an empty child Text named "Label", so what it shows comes only from the
        // term; Program's Show lists it under the button's own name, such as StartButton.
        Label(button, "Label", "", term);
        return button;
    }

    // What both scenes hold: the language manager, the settings view with its SaveDataReflect, the cursor.
    static SaveDataReflect Common(out BRABETROSettingViewManager settings, out Button back, out BRABETROCursorManager cursor)
    {
        // Each scene build makes a fresh language manager, SaveDataReflect, settings view and
        // cursor.
        Root("LangManager").AddComponent<EasySelectLangManagerBase>();
        GameObject system = Root("SaveDataReflect");
        var save = system.AddComponent<SaveDataReflect>();
        save.volume = system.AddComponent<Volume>(); // its weight is the post-effect setting
        // BuildSettings hands back the Back button so that BuildGame can add its own close
        // listener next to view.Hide.
        settings = save.settingView = BuildSettings(save, out back);
        CanvasGroup canvas = Canvas("CursorCanvas", 1);
        var virtualCursor = Add<RectTransform>("VirtualCursor", canvas).gameObject.AddComponent<RewiredVirtualCursor>();
        // The virtual cursor keeps its CanvasGroup in cg; BuildGame later gives this same cursor
        // to MouseLookRewired and to PlayerStateManager through the cursor manager.
        virtualCursor.cg = virtualCursor.gameObject.AddComponent<CanvasGroup>();
        virtualCursor.gameObject.AddComponent<Image>();
        cursor = canvas.gameObject.AddComponent<BRABETROCursorManager>();
        cursor.virtualCursor = virtualCursor;
        return save;
    }

    static BRABETROSettingViewManager BuildSettings(SaveDataReflect save, out Button back)
    {
        // The settings view starts hidden and cannot be clicked.
        CanvasGroup canvas = Canvas("SettingCanvas", 0);
        var view = canvas.gameObject.AddComponent<BRABETROSettingViewManager>();
        view.canvas = canvas;
        view.baseFontSetting = ScriptableObject.CreateInstance<GameFontSettingData>();
        // The base font setting holds a blank Font.
        view.baseFontSetting.font = new Font();
        var title = Add<BRABETROCategoryTitleLabel>("CategoryTitle", canvas);
        title.titleLabel = title.gameObject.AddComponent<Text>();
        // Tab returns its panel, and the following Option and Slide calls go into it until the
        // next Tab replaces it.
        Transform panel = Tab(view, 0, "Graphics");
        // The index picks the default entry by position: here 1 is "Window". For Resolution, 1 is
        // "1280x720".
        Option(view, panel, CATEGORY.WindowMode, "Screen", 1, "FullScreen", "Window");
        Option(view, panel, CATEGORY.Resolution, "Resolution", 1, "960x540", "1280x720", "1600x900", "1366x768", "1920x1080");
        Option(view, panel, CATEGORY.TextureSetting, "Texture", 0, "High", "Middle", "Low");
        Option(view, panel, CATEGORY.Shadow, "Shadow", 0, "High", "Low", "Off");
        Option(view, panel, CATEGORY.PostEffect, "PostEffect", 0, "On", "Off");
        Option(view, panel, CATEGORY.VSync, "VSync", 0, "On", "Off");
        panel = Tab(view, 1, "Sound");
        // BGM volume ranges from 0 to 1 and defaults to 0.8.
        Slide(view, panel, CATEGORY.BGMVolume, "BGM", 0, 1, 0.8f);
        Slide(view, panel, CATEGORY.SEVolume, "SE", 0, 1, 0.8f);
        Option(view, panel, CATEGORY.BGMMode, "BGMMode", 0, "Normal", "Stream");
        panel = Tab(view, 2, "Controls");
        Slide(view, panel, CATEGORY.MouseXSpeed, "MouseX", 0.1f, 10, 2);
        Slide(view, panel, CATEGORY.MouseYSpeed, "MouseY", 0.1f, 10, 2);
        // Default 1 picks "Normal", the second entry.
        Option(view, panel, CATEGORY.MouseXInvert, "InvertX", 1, "Invert", "Normal");
        Option(view, panel, CATEGORY.MouseYInvert, "InvertY", 1, "Invert", "Normal");
        panel = Tab(view, 3, "Game");
        Option(view, panel, CATEGORY.HelpMessage, "Help", 0, "On", "Off");
        Option(view, panel, CATEGORY.MapRot, "MapRotation", 0, "On", "Off");
        // Last, so that every other option has loaded when its change applies the settings (LangSettingSender).
        var language = Option(view, panel, CATEGORY.Language, "Language", 0, "English", "Japanese");
        var sender = language.gameObject.AddComponent<LangSettingSender>();
        sender.save = save;
        // A change of language calls sender.Send, which holds the SaveDataReflect it was given.
        language.onValueChangeEvent.AddListener(sender.Send);
        back = MakeButton(canvas, "BackButton", "SYSTEM/Back");
        back.onClick.AddListener(view.Hide);
        // Closing the view calls save.MakeSetting.
        view.onSettingViewClose.AddListener(save.MakeSetting);
        return view;
    }

    static Transform Tab(BRABETROSettingViewManager view, int id, string title)
    {
        var tab = Add<BRABETROCategoryButton>("Tab", view);
        tab.data = ScriptableObject.CreateInstance<BRABETROCategoryData>();
        tab.data.categoryID = id; tab.data.categoryTitle = title;
        tab.button = tab.gameObject.AddComponent<Button>();
        tab.img = tab.gameObject.AddComponent<Image>();
        tab.titleLabel = Label(tab, "Label", title);
        // Each tab's view is a child of the settings view named after its title, such as
        // "View_Sound".
        tab.targetView = Node("View_" + title, view).gameObject;
        // Rename runs only after data, button, image and label are all set.
        tab.Rename();
        if (view.initShowView == null)
        {
            // Only the first tab built, Graphics with id 0, becomes the view shown first; later
            // tabs leave it as it is.
            view.initShowView = tab;
        }
        return tab.targetView.transform;
    }

    static T Data<T>(CATEGORY category, string title, float value) where T : BRABETROSettingDataBase
    {
        var data = ScriptableObject.CreateInstance<T>();
        // The save key is the category's name, for example "BGMVolume". The default is a float
        // holding either an option index or a slider value.
        data.settingCategory = category; data.settingTitle = title; data.saveKey = category.ToString(); data.defaultValue = value;
        return data;
    }

    // An option button (named by its SetLabel); an entry with an I2 term "SETTING/<name>" shows translated.
    static BRABETROSettingButton Option(BRABETROSettingViewManager view, Transform panel, CATEGORY category, string title, int index, params string[] names)
    {
        var option = Add<BRABETROSettingButton>("Option", panel);
        option.settingData = Data<BRABETROSettingData>(category, title, index);
        for (int i = 0; i < names.Length; i++)
        {
            // The entry is marked localized only if I2 already has a translation for
            // "SETTING/<name>" when the scene is built, such as "SETTING/High"; otherwise
            // useLocalized stays false.
            bool term = LocalizationManager.GetTranslation("SETTING/" + names[i]) != null;
            // saveKeyValue is the entry's position, so the default index and the stored value both
            // count from 0 in the order the names are given.
            option.settingData.infoData.Add(new BRABETROSettingInfo { settingName = names[i], settingNameKey = "SETTING/" + names[i], useLocalized = term, saveKeyValue = i });
        }
        option.button = option.gameObject.AddComponent<Button>();
        option.titleLabel = Label(option, "Title", "");
        option.buttonLabel = Label(option, "Value", "");
        // SetLabel runs only after the data, the button and both labels are assigned.
        option.SetLabel();
        // buttonList keeps options and sliders in build order, which puts Language last.
        view.buttonList.Add(option);
        return option;
    }

    static void Slide(BRABETROSettingViewManager view, Transform panel, CATEGORY category, string title, float min, float max, float value)
    {
        var slider = Add<BRABETROSettingSlider>("Slider", panel);
        slider.settingData = Data<BRABETROSliderData>(category, title, value);
        // The range is set after Data, which only sets the default value.
        slider.settingData.minValue = min; slider.settingData.maxValue = max;
        slider.slider = slider.gameObject.AddComponent<Slider>();
        slider.titleLabel = Label(slider, "Title", "");
        slider.SetLabel();
        view.buttonList.Add(slider);
    }

    static void BuildTitle()
    {
        SaveDataReflect save = Common(out BRABETROSettingViewManager settings, out Button back, out BRABETROCursorManager cursor);
        // The wake-up sequence: wait while the title fades, then load the game scene.
        var wake = Root("WakeupAction").AddComponent<AIActionManager>();
        wake.actionDataSet = Add<AIActionDataSet>("ActionDataSet", wake);
        wake.actionDataSet.autoLoad = true; wake.actionDataSet.owner = AIActionDataSet.OWNER_TYPE.ONE;
        // The steps are sibling objects added in order: first the one-second wait, then the scene
        // load.
        Add<ActionWait>("Action", wake.actionDataSet).timeSec = 1f;
        // Loading GameSceneName raises Program's sceneLoaded handler, which calls BuildGame for
        // any scene other than the title.
        Add<ActionLoadScene>("Action", wake.actionDataSet).sceneName = GameSceneName;

        CanvasGroup view = Canvas("TitleCanvas", 1);
        Label(view, "Logo", "SCHOOL HORROR");
        var title = view.gameObject.AddComponent<TitleScene>();
        title.view = view;
        title.startButton = MakeButton(view, "StartButton", "SYSTEM/Start");
        title.skipButton = MakeButton(view, "SkipButton", "SYSTEM/Skip");
        title.settingButton = MakeButton(view, "SettingButton", "SYSTEM/Setting");
        title.quitButton = MakeButton(view, "QuitButton", "SYSTEM/Quit");
        // TitleScene receives its four buttons, the settings view, the cursor manager and the
        // wake-up sequence to start.
        title.settingView = settings; title.cursorManager = cursor; title.wakeupAction = wake;

        var system = save.gameObject.AddComponent<TitleSceneSystem>();
        // A second canvas at alpha 1, filled with a black Image.
        system.blackView = Canvas("BlackCanvas", 1);
        system.blackView.gameObject.AddComponent<Image>().color = Color.black;
        system.settingView = settings; system.saveRef = save;
        // Each flag is a separate PlayerprefsIntWrite child of the SaveDataReflect object, told
        // apart by its key.
        system.pwrite = Add<PlayerprefsIntWrite>("StreamerFlg", save); // keys from PlayerprefsBase's list
        system.pwrite.key = "StreamerFlg";
        system.oyaziFlg = Add<PlayerprefsIntWrite>("OyaziFlg", save);
        system.oyaziFlg.key = "OyaziFlg";
        // Activation comes last, so every root above wakes together with its fields already set.
        Activate();
    }

    static void BuildGame()
    {
        SaveDataReflect save = Common(out BRABETROSettingViewManager settings, out Button back, out BRABETROCursorManager cursor);
        // Program's Show reads the playlist name through MasterAudio.OnlyPlaylistController.
        Add<PlaylistController>("PlaylistController", Root("MasterAudio").AddComponent<MasterAudio>());

        GameObject player = Root("Player");
        player.tag = "Player";
        player.AddComponent<CharacterMovement>();
        var camera = Add<Camera>("PlayerCamera", player.transform);
        // The tags "Player" and "MainCamera" are set on the player root and its child camera.
        camera.tag = "MainCamera";
        player.AddComponent<BaseFirstPersonControllerRewired>().cameraObject = camera.transform;
        save.playerCamera = player.AddComponent<MouseLookRewired>();
        // Mouse look and the cursor manager share one virtual cursor.
        save.playerCamera.virtualCursor = cursor.virtualCursor;
        var esb = camera.gameObject.AddComponent<EasySelectBase>();
        esb.raySensor = camera.gameObject.AddComponent<RaySensor>();
        var select = esb.selectInput = player.AddComponent<EasySelectInputUnityRewired>();
        // The selector and its input refer to each other: esb.selectInput is the input, and
        // select.selector is esb.
        select.selector = esb;

        GameObject items = Root("Inventory");
        var core = items.AddComponent<EasySelectInventoryCore>();
        // The inventory has five slots.
        core.itemSlotMax = 5; core.dataBase = items.AddComponent<EasySelectInventoryDataBase>();
        var input = items.AddComponent<EasySelectInventoryInpuRewired>();
        input.inventory = core;
        var hand = core.prefabManager = items.AddComponent<EasySelectInventoryPrefabManager>();
        // Held items go under ItemRoot, a child of the camera, so they follow the view.
        hand.inventory = core; hand.input = input; hand.player = player.transform; hand.itemRoot = Node("ItemRoot", camera);

        CanvasGroup hud = Canvas("HUDCanvas", 1);
        var bar = hud.gameObject.AddComponent<EasySelectInventoryGUI>();
        bar.view = hud; bar.inventory = core; bar.slotRoot = Node("Slots", hud);
        // The slot template is made through PrefabAsset and is not a scene root, so Activate never
        // turns it on; it carries an icon, a count and a cursor.
        bar.slotPrefab = PrefabAsset.Create("Slot").AddComponent<EasySelectInventoryGUISlot>();
        bar.slotPrefab.itemIcon = Add<Image>("Icon", bar.slotPrefab);
        bar.slotPrefab.itemValueLabel = Add<Text>("Count", bar.slotPrefab);
        bar.slotPrefab.selectCursor = Add<Image>("Cursor", bar.slotPrefab);

        CanvasGroup panel = Canvas("InventoryCanvas", 0);
        var inventory = panel.gameObject.AddComponent<InventoryView>();
        inventory.keymapName = "Inventory"; inventory.view = panel;
        Label(panel, "Header", "Items");
        inventory.nameLabelBG = Add<Image>("NameBG", panel);
        inventory.nameLabel = Label(panel, "Name", "");
        inventory.infoLabel = Label(panel, "Info", "");
        inventory.portrait = Add<Image>("Portrait", panel);
        // A null term leaves UseButton's label without a LocalizeText.
        inventory.useButton = MakeButton(panel, "UseButton", null);
        CanvasGroup documents = Canvas("LogCanvas", 0);
        var log = inventory.logView = documents.gameObject.AddComponent<LogView>();
        // The log view and the inventory view refer to each other through logView and
        // inventoryView.
        log.view = documents; log.inventoryView = inventory; log.logViewRoot = Node("List", documents).gameObject;
        log.titleText = Label(documents, "Title", "");
        log.infoText = Label(documents, "Info", "");

        GameObject managers = Root("GameManager");
        var state = managers.AddComponent<PlayerStateManager>();
        // Program's Show reads the player's position and state through this PlayerStateManager.
        state.player = player; state.playerCamera = camera; state.selector = select; state.cursorManager = cursor;
        state.hideInput = player.AddComponent<HideStateInput>();
        var renderer = managers.AddComponent<EffectManager>().forwardRendererData = ScriptableObject.CreateInstance<UniversalRendererData>();
        renderer.rendererFeatures.Add(ScriptableObject.CreateInstance<ScriptableRendererFeature>());
        // The renderer data gets one feature, named "GlitchEffect".
        renderer.rendererFeatures[0].name = "GlitchEffect";
        // Lessons in rotation play their own music (with none, BGMChange needs an enemy in the scene).
        var schedule = managers.AddComponent<ScheduleManager>();
        schedule.defaultSchedule = ScriptableObject.CreateInstance<ScheduleData>();
        for (int i = 1; i <= 2; i++)
        {
            var lesson = ScriptableObject.CreateInstance<ScheduleData>();
            // Lessons 1 and 2 use customBGM with "LessonBGM1" and "LessonBGM2".
            lesson.scheduleID = i; lesson.customBGM = true; lesson.bgmName = "LessonBGM" + i;
            schedule.dataList.Add(lesson);
        }
        var settingManager = managers.AddComponent<SettingManager>();
        settingManager.setting = settings;
        // In the game scene, Back also calls CloseSetting, added after the view.Hide that
        // BuildSettings added.
        back.onClick.AddListener(settingManager.CloseSetting);
        var gm = managers.AddComponent<GameManager>();
        gm.esb = esb; gm.inventoryGUI = bar; gm.inventoryInput = input; gm.inventoryView = inventory;
        gm.saveData = save; gm.plyaerCamera = camera;
        Activate();
    }

    static void Activate()
    {
        // Every root built since the last Activate turns on here, and its components run Awake
        // with their fields already wired.
        roots.ForEach(x => x.SetActive(true));
        // Clearing the list stops the next scene build from reactivating this scene's roots.
        roots.Clear();
    }
}
