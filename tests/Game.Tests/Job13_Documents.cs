/*
 * Opens a document through DocumentManagerBridge and checks that it pauses the game, switches to
 * the Event map, ignores input for a short time, and restores time and the Default map when
 * closed. The test then opens the inventory, switches to the document log and checks that the read
 * document is listed with a button that shows its body. Hiding the log closes the inventory and
 * returns the game to PLAY with controls back.
 */
using EasySelect;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job13_Documents : EngineTest
{
    [Fact]
    public void AReadDocumentPausesUntilClosedAndIsListedInTheLogFromTheInventory()
    {
        Make<EasySelectLangManagerBase>();
        // The game and player managers are disabled, so only their fields and explicit calls take
        // part.
        var gm = Make<GameManager>(); gm.enabled = false;
        gm.state = GameManager.GAME_STATE.PLAY;
        var psm = Make<PlayerStateManager>(); psm.enabled = false;
        psm.player = new GameObject("Player");
        var fpc = psm.player.AddComponent<BaseFirstPersonControllerRewired>(); fpc.enabled = false;
        psm.cursorManager = Make<BRABETROCursorManager>();
        var vc = psm.cursorManager.virtualCursor = Make<RewiredVirtualCursor>(); vc.enabled = false;
        vc.cg = vc.gameObject.AddComponent<CanvasGroup>();

        var dm = Make<DocumentManager>();
        dm.canvas = dm.gameObject.AddComponent<Canvas>(); dm.cg = dm.gameObject.AddComponent<CanvasGroup>();
        dm.titleText = Make<Text>(); dm.documentText = Make<Text>();
        Make<DocumentLogManager>();
        var note = Make<DocumentManagerBridge>();
        note.data = ScriptableObject.CreateInstance<DocumentData>();
        // These keys resolve through the language manager to Settings and Quit the game?.
        note.data.titleTextKey = "SYSTEM/Setting"; note.data.infoTextKey = "SYSTEM/QuitConfirm";

        var iv = Make<InventoryView>();
        iv.keymapName = "Inventory";
        iv.view = iv.gameObject.AddComponent<CanvasGroup>();
        iv.nameLabelBG = Make<Image>(); iv.nameLabel = Make<Text>(); iv.infoLabel = Make<Text>();
        iv.portrait = Make<Image>(); iv.useButton = Make<Button>();
        var lv = iv.logView = Make<LogView>();
        lv.inventoryView = iv;
        lv.view = lv.gameObject.AddComponent<CanvasGroup>();
        lv.titleText = Make<Text>(); lv.infoText = Make<Text>();
        lv.logViewRoot = new GameObject("List");
        lv.logViewItemPrefab = PrefabAsset.Create("Entry");
        var entry = lv.logViewItemPrefab.AddComponent<LogViewItem>();
        entry.titleLabel = Make<Text>("Title", lv.logViewItemPrefab);
        entry.logButton = Make<Button>("Button", lv.logViewItemPrefab);
        EngineLoop.Step();

        // Send shows the note's title and body, sets timeScale to 0 and enables the Event map.
        note.Send();
        Assert.Equal("Settings", dm.titleText.text);
        Assert.Equal("Quit the game?", dm.documentText.text);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(ReInput.players.GetPlayer(0).controllers.maps.IsEnabled("Event"));
        // This Enter comes too soon after opening and is ignored.
        VirtualInput.Press("Enter");
        EngineLoop.Step(3);
        Assert.True(dm.isShow);         // locked for 30 frames after opening
        EngineLoop.Step(30);
        // After 30 more steps Enter closes the document, hides its canvas and restores time and
        // the Default map.
        VirtualInput.Press("Enter");
        EngineLoop.Step(3);
        Assert.False(dm.isShow);
        Assert.Equal(0f, dm.cg.alpha);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(ReInput.players.GetPlayer(0).controllers.maps.IsEnabled("Default"));

        // The Inventory key puts the game into the INVENTORY state and locks player control.
        VirtualInput.Press("Inventory");
        EngineLoop.Step();
        Assert.Equal(GameManager.GAME_STATE.INVENTORY, gm.state);
        Assert.False(fpc.isControll);
        // Switching to the document view lists one entry for the note read earlier.
        iv.ChangeDocView();
        EngineLoop.Step();
        var item = lv.logViewRoot.GetComponentInChildren<LogViewItem>();
        Assert.Equal("Settings", item.titleLabel.text);
        // Pressing the entry's button puts the note's body into the log's info text.
        Assert.True(item.logButton.Press());
        Assert.Equal("Quit the game?", lv.infoText.text);

        // Hide closes the log and the inventory view, clears the entries and returns the game to
        // PLAY with control back.
        lv.Hide();
        EngineLoop.Step();
        Assert.False(iv.isShow);
        Assert.Equal(0, lv.logViewRoot.transform.childCount);
        Assert.Equal(GameManager.GAME_STATE.PLAY, gm.state);
        Assert.True(fpc.isControll);
    }
}
