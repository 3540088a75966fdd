/*
 * Covers fast travel from the warp item through to arrival. Using the item opens the travel view,
 * takes control from the player and switches the game to INVENTORY. The view holds one button for
 * the two rooms in the list, titled with the localized room name. Pressing it moves the player to
 * that room's point and spends one warp item. It also plays the item and travel sounds, closes the
 * view, clears its buttons and restores control and the PLAY state.
 */
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using EasySelect;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job31_FastTravel : EngineTest
{
    [Fact]
    public void PickingAVisitedRoomWarpsThePlayerAndSpendsOneWarpItem()
    {
        Make<EasySelectLangManagerBase>();
        var gm = Make<GameManager>(); gm.enabled = false;
        var fade = Make<FadeView>(); fade.view = fade.gameObject.AddComponent<CanvasGroup>();
        var psm = Make<PlayerStateManager>();
        var body = Make<BaseFirstPersonControllerRewired>("player");
        body.cameraObject = new GameObject("eye").transform;
        psm.player = body.gameObject;
        psm.cursorManager = Make<BRABETROCursorManager>();
        psm.hideInput = Make<HideStateInput>();
        var canvas = Make<Canvas>(); canvas.gameObject.AddComponent<RectTransform>();
        psm.cursorManager.virtualCursor = Make<RewiredVirtualCursor>(null, canvas.gameObject);
        psm.cursorManager.virtualCursor.cg = canvas.gameObject.AddComponent<CanvasGroup>();
        psm.mapChecker = Make<PlayerMapChecker>();
        // Only hall has useFastTravel and a travel point, at (5, 0, 7); the second listed room has
        // neither.
        var hall = Make<DungenRoomName>("hall"); hall.roomNameKey = "SYSTEM/Start"; hall.useFastTravel = true;
        hall.ftPoint = Make<FastTravelPointData>("point", hall.gameObject);
        hall.ftPoint.transform.position = new Vector3(5, 0, 7);
        // Both rooms count as visited through inRoomList, yet only one button is expected.
        psm.mapChecker.inRoomList.AddRange(new[] { hall, Make<DungenRoomName>("unvisited") });

        var item = ScriptableObject.CreateInstance<EasySelectInventoryData>(); item.itemID = 7;
        item.selectorData = ScriptableObject.CreateInstance<SelectorObjectData>();
        var inv = Make<EasySelectInventoryCore>();
        inv.dataBase = inv.gameObject.AddComponent<EasySelectInventoryDataBase>();
        inv.dataBase.dataList = new List<EasySelectInventoryData> { item };
        inv.prefabManager = inv.gameObject.AddComponent<EasySelectInventoryPrefabManager>();
        inv.prefabManager.inventory = inv;
        inv.prefabManager.input = inv.gameObject.AddComponent<EasySelectInventoryInputBase>();
        inv.prefabManager.input.inventory = inv;
        // Slot 1 holds two of item 7, the warp item, so one use leaves 1.
        inv.itemList[1] = new EasySelectInventoryItemValue { itemID = 7, value = 2 };

        var view = Make<FastTravelView>();
        view.view = view.gameObject.AddComponent<CanvasGroup>();
        view.buttonRoot = new GameObject("list");
        view.fade = view.gameObject.AddComponent<FadeViewBridge>();
        view.warpItemData = item;
        view.fastTravelButton = PrefabAsset.Create("ftButton");
        var b = view.fastTravelButton.AddComponent<FastTravelButton>();
        b.ftVutton = b.gameObject.AddComponent<Button>();
        b.titleLabel = b.gameObject.AddComponent<LocalizeText>();
        b.titleLabel.label = b.gameObject.AddComponent<Text>();
        var use = Make<UseItemFastTravel>(); use.seName = "ItemSE";
        EngineLoop.Step();

        // Use followed by a step opens the view at alpha 1 and builds the buttons.
        use.Use();
        EngineLoop.Step();
        Assert.Equal(1f, view.view.alpha);
        Assert.False(body.isControll);
        Assert.Equal(GameManager.GAME_STATE.INVENTORY, gm.state);
        Assert.Equal(1, view.buttonRoot.transform.childCount);
        var btn = view.buttonRoot.GetComponentInChildren<FastTravelButton>();
        Assert.Equal("Start", btn.titleLabel.label.text);

        // Press returns true; one step later the warp, the item cost, both sounds in order and the
        // closing of the view have all happened.
        Assert.True(btn.ftVutton.Press());
        EngineLoop.Step();
        Assert.Equal(new Vector3(5, 0, 7), psm.player.transform.position);
        Assert.Equal(1, inv.GetItemValue(7));
        Assert.Equal(new[] { "ItemSE", "FasttravelSE" }, MasterAudio.PlayedSounds);
        Assert.Equal(0f, view.view.alpha);
        Assert.True(body.isControll);
        Assert.Equal(GameManager.GAME_STATE.PLAY, gm.state);
        Assert.Equal(0, view.buttonRoot.transform.childCount);
    }
}
