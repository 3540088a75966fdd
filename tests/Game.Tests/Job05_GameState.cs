/*
 * Wires the game scene's managers around GameManager and checks what a state change switches:
 * player control, selection and inventory input, the schedule, the time scale and the inventory
 * panel. A further check covers input map switching through InputChangeBridge. The music test
 * gives GameManager an enemy whose behaviour tree chase flag picks the playlist, until a playlist
 * is played by name.
 */
using BehaviorDesigner.Runtime;
using DarkTonic.MasterAudio;
using EasySelect;
using Rewired;
using SensorToolkit;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using Xunit;

public class Job05_GameState : EngineTest
{
    // The game scene's managers that GameManager reaches, wired as the scene does (also used by jobs 7-9).
    internal static GameManager BuildGame()
    {
        Make<EffectManager>().forwardRendererData = ScriptableObject.CreateInstance<UniversalRendererData>();
        Make<ScheduleManager>();
        var player = Make<BaseFirstPersonControllerRewired>("Player");
        // The camera is a child of the player, so GetComponentInParent on it finds the controller.
        var cam = Make<Camera>("Camera", player.gameObject);
        player.cameraObject = cam.transform;
        player.gameObject.AddComponent<MouseLookRewired>();
        var psm = Make<PlayerStateManager>();
        psm.player = player.gameObject;
        psm.playerCamera = cam;
        psm.hideInput = Make<HideStateInput>();
        psm.life = Make<PlayerLife>();
        psm.cursorManager = Make<BRABETROCursorManager>();
        var canvas = Make<RectTransform>("Canvas").gameObject;
        canvas.AddComponent<Canvas>();
        psm.cursorManager.virtualCursor = Make<RewiredVirtualCursor>("VirtualCursor", canvas);
        psm.cursorManager.virtualCursor.cg = Make<CanvasGroup>();
        psm.cursorManager.virtualCursor.gameObject.SetActive(false);
        var gm = Make<GameManager>();
        gm.plyaerCamera = cam;
        gm.saveData = Make<SaveDataReflect>();
        gm.saveData.settingView = Make<BRABETROSettingViewManager>();
        gm.saveData.volume = Make<UnityEngine.Rendering.Volume>();
        gm.esb = Make<EasySelectBase>();
        gm.esb.raySensor = Make<RaySensor>();
        // One EasySelectInputBase serves as both the selection input and the player state
        // manager's selector, so enabling or disabling it shows through both.
        gm.esb.selectInput = psm.selector = Make<EasySelectInputBase>();
        gm.inventoryGUI = Make<EasySelectInventoryGUI>();
        gm.inventoryGUI.view = Make<CanvasGroup>();
        gm.inventoryGUI.inventory = Make<EasySelectInventoryCore>();
        // A zero slot limit gives an empty inventory.
        gm.inventoryGUI.inventory.itemSlotMax = 0;
        gm.inventoryInput = Make<EasySelectInventoryInputBase>();
        return gm;
    }

    [Fact]
    public void StateChangesToggleControlScheduleTimeScaleAndInputMaps()
    {
        var gm = BuildGame();
        var player = gm.plyaerCamera.GetComponentInParent<BaseFirstPersonControllerRewired>();
        // Each state is set on the changer, pushed with UpdateState, and then given one frame
        // before the checks.
        var changer = Make<GameStateChanger>();
        EngineLoop.Step();
        changer.changeState = GameManager.GAME_STATE.PLAY;
        changer.UpdateState();
        EngineLoop.Step();
        Assert.True(player.isControll && gm.esb.selectInput.inputEnabled && gm.inventoryInput.inputEnabled);
        Assert.True(ScheduleManager.Instance.onEnabled);
        Assert.Equal(1f, gm.inventoryGUI.view.alpha);

        changer.changeState = GameManager.GAME_STATE.PAUSE;
        changer.UpdateState();
        EngineLoop.Step();
        Assert.Equal(0f, Time.timeScale);
        Assert.False(player.isControll || gm.esb.selectInput.inputEnabled || gm.inventoryInput.inputEnabled);
        Assert.False(ScheduleManager.Instance.onEnabled);
        Assert.Equal(0f, gm.inventoryGUI.view.alpha);
        // GameStateCheck is a behaviour tree task made with new; here it reports Success because
        // the game is paused.
        var check = new GameStateCheck { state = GameManager.GAME_STATE.PAUSE };
        Assert.Equal(BehaviorDesigner.Runtime.Tasks.TaskStatus.Success, check.OnUpdate());

        var bridge = Make<InputChangeBridge>();
        bridge.controllType = InputChangeBridge.ControllType.EVENT;
        bridge.Send();
        var maps = ReInput.players.GetPlayer(0).controllers.maps;
        Assert.True(maps.IsEnabled("Event"));
        Assert.False(maps.IsEnabled("Default") || maps.IsEnabled("Loading") || maps.IsEnabled("Hide"));
    }

    [Fact]
    public void MusicFollowsChaseUntilAPlaylistIsForced()
    {
        var gm = BuildGame();
        EngineLoop.Step();
        var enemy = Make<EnemyBase>();
        enemy.ai = enemy.gameObject.AddComponent<BehaviorTree>();
        // The chase flag is a behaviour tree variable that GameManager reads when choosing the
        // music.
        enemy.ai.SetVariableValue("IsChase", true);
        gm.AddEnemy(enemy);
        // BGMReset chooses the playlist from the registered enemies, and one chasing enemy gives
        // Chase.
        gm.BGMReset();
        Assert.Equal("Chase", MasterAudio.OnlyPlaylistController.PlaylistName);
        gm.BGMChange();                     // a second enemy's chase does not restart the music
        // Assert.Single with a value checks that Chase was played exactly once, whatever else is
        // in the list.
        Assert.Single(MasterAudio.PlayedPlaylists, "Chase");
        enemy.ai.SetVariableValue("IsChase", false);
        gm.BGMChange();
        Assert.Equal("HorrorBGM", MasterAudio.OnlyPlaylistController.PlaylistName);
        // A playlist played by name overrides the chase logic, so the next BGMChange keeps it.
        gm.BGMPlay("EventBGM");
        gm.BGMChange();
        Assert.Equal("EventBGM", MasterAudio.OnlyPlaylistController.PlaylistName);
    }
}
