/*
 * The first test builds an inventory with a database, Rewired input, a prefab manager, a slot GUI,
 * a game log and a first-item counter. It picks an item up and drops it, checking the count, the
 * slot icon, the log lines, the item's parent, position and collider, and the log expiring. The
 * second test checks that the log keeps only its newest lines. The third test fills stacks and
 * slots, and uses and drops an infinite item.
 */
using System.Collections.Generic;
using EasySelect;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job11_Inventory : EngineTest
{
    [Fact]
    public void PickingUpShowsTheItemInHandSlotAndLogThenDropPutsItDown()
    {
        Make<EasySelectLangManagerBase>();
        var data = ScriptableObject.CreateInstance<EasySelectInventoryData>();
        data.itemID = 5; data.maxValue = 3; data.icon = new Texture2D(8, 8);
        data.selectorData = ScriptableObject.CreateInstance<SelectorObjectData>();
        data.selectorData.nameKey = "SYSTEM/Back";
        // The prefab's item object points back to this data, so a picked-up instance knows its own
        // ID.
        data.prefab = PrefabAsset.Create("Can");
        data.prefab.AddComponent<BoxCollider>(); data.prefab.AddComponent<Rigidbody>();
        data.prefab.AddComponent<SelectorInventoryItemObject>().itemData = data;

        var inv = Make<EasySelectInventoryCore>();
        inv.dataBase = inv.gameObject.AddComponent<EasySelectInventoryDataBase>();
        inv.dataBase.dataList = new List<EasySelectInventoryData> { data };
        var input = inv.gameObject.AddComponent<EasySelectInventoryInpuRewired>();
        input.inventory = inv;
        var pm = inv.prefabManager = inv.gameObject.AddComponent<EasySelectInventoryPrefabManager>();
        pm.inventory = inv; pm.input = input;
        pm.player = new GameObject("Player").transform; pm.player.position = new Vector3(3, 0, 0);
        pm.itemRoot = new GameObject("Hand").transform;

        var gui = inv.gameObject.AddComponent<EasySelectInventoryGUI>();
        gui.inventory = inv; gui.view = Make<CanvasGroup>(); gui.slotRoot = new GameObject("Slots").transform;
        // The slot prefab is copied by the GUI for each slot; slotIconList[0] is the first copy.
        var slot = PrefabAsset.Create("Slot").AddComponent<EasySelectInventoryGUISlot>();
        slot.itemIcon = Make<Image>("Icon", slot.gameObject);
        slot.itemValueLabel = Make<Text>("Count", slot.gameObject);
        slot.selectCursor = Make<Image>("Cursor", slot.gameObject);
        gui.slotPrefab = slot;

        var log = Make<GameLogView>();
        log.logRoot = Make<Image>("Log").transform;
        log.logDataPrefab = PrefabAsset.Create("Line").AddComponent<GameLogData>();
        log.logDataPrefab.logText = log.logDataPrefab.gameObject.AddComponent<Text>();
        var count = Make<ItemGetCountManager>();
        int firstItem = 0;
        // The event with value 1 fires when the first item is picked up.
        count.eventList = new List<ItemGetCountEvent> { new ItemGetCountEvent { value = 1, action = new UnityEngine.Events.UnityEvent() } };
        count.eventList[0].action.AddListener(() => firstItem++);
        // The pickup is a live copy of the item's prefab, and interacting with it destroys it
        // within one step.
        var pickup = Object.Instantiate(data.prefab).GetComponent<SelectorInventoryItemObject>();
        EngineLoop.Step();

        pickup.InteractStart();
        EngineLoop.Step();
        Assert.True(pickup == null);
        Assert.Equal(1, inv.GetItemValue(5));
        Assert.True(gui.slotIconList[0].itemIcon.gameObject.activeSelf);
        // Log lines are GET or DROP plus the item's translated name, which is Back here.
        Assert.Equal("GET Back", log.logRoot.GetChild(0).GetComponent<GameLogData>().logText.text);
        Assert.Equal(1, firstItem);
        var held = pm.currentItem;
        // The held copy is parented under the hand with its collider off, so it cannot be selected
        // while held.
        Assert.Same(pm.itemRoot, held.transform.parent);
        Assert.False(held.GetComponent<Collider>().enabled);

        VirtualInput.Press("DropItem");
        EngineLoop.Step();
        Assert.Equal(0, inv.GetItemValue(5));
        Assert.False(gui.slotIconList[0].itemIcon.gameObject.activeSelf);
        Assert.Equal("DROP Back", log.logRoot.GetChild(1).GetComponent<GameLogData>().logText.text);
        Assert.Null(held.transform.parent);
        // Dropping unparents the held item at the player's position (3,0,0) and turns its collider
        // back on.
        Assert.Equal(new Vector3(3, 0, 0), held.transform.position);
        Assert.True(held.GetComponent<Collider>().enabled);
        Assert.True(log.logRoot.GetComponent<Image>().enabled);
        // Within 200 steps every log line has expired and the log background image is off.
        EngineLoop.Step(200);
        Assert.Equal(0, log.logRoot.childCount);
        Assert.False(log.logRoot.GetComponent<Image>().enabled);
    }

    [Fact]
    public void LogPastItsMaxDropsItsOldestLines()
    {
        var log = Make<GameLogView>();
        log.logRoot = Make<Image>("Log").transform;
        log.logDataPrefab = PrefabAsset.Create("Line").AddComponent<GameLogData>();
        log.logDataPrefab.logText = log.logDataPrefab.gameObject.AddComponent<Text>();
        for (int i = 0; i < 5; i++)
        {
            // Five lines, one per step, leave two: line3 and line4, with the oldest first.
            log.AddLog("line" + i);
            EngineLoop.Step();
        }
        Assert.Equal(2, log.logRoot.childCount);
        Assert.Equal("line3", log.logRoot.GetChild(0).GetComponent<GameLogData>().logText.text);
    }

    [Fact]
    public void FullStacksAndSlotsRefusePickupsAndInfiniteItemsLeaveOnlyByDrop()
    {
        var inv = new GameObject("Inv").AddComponent<EasySelectInventoryCore>();
        // Two slots are created before the database is set.
        inv.itemSlotMax = 2; inv.CreateSlot();
        inv.dataBase = inv.gameObject.AddComponent<EasySelectInventoryDataBase>();
        inv.dataBase.dataList = new List<EasySelectInventoryData>();
        for (int id = 1; id <= 3; id++)
        {
            var d = ScriptableObject.CreateInstance<EasySelectInventoryData>();
            // Each item stacks to 2 and can be used, and only item 1 is infinite.
            d.itemID = id; d.maxValue = 2; d.isUseItem = true; d.isInfinite = id == 1;
            d.selectorData = ScriptableObject.CreateInstance<SelectorObjectData>();
            inv.dataBase.dataList.Add(d);
        }
        var input = inv.gameObject.AddComponent<EasySelectInventoryInputBase>();
        input.inventory = inv;

        inv.AddItem(1, 2);
        // Two of item 1 fill its stack, so one more is refused.
        Assert.False(inv.HasAddItem(1));    // stack full
        inv.AddItem(2);
        // Item 2 takes the second and last slot, so item 3 is refused while item 2 can still grow
        // from 1 to 2.
        Assert.False(inv.HasAddItem(3));    // no free slot
        Assert.True(inv.HasAddItem(2));
        // Using the infinite item 1 leaves its count at 2; only the two drops empty it and free a
        // slot for item 3.
        input.UseItem();
        Assert.Equal(2, inv.GetItemValue(1));
        input.DropItem(); input.DropItem();
        Assert.Equal(0, inv.GetItemValue(1));
        Assert.True(inv.HasAddItem(3));
        // With two slots, PrevSlot from 0 wraps to 1 and NextSlot from 1 wraps back to 0.
        input.PrevSlot();
        Assert.Equal(1, inv.selectSlot);
        input.NextSlot();
        Assert.Equal(0, inv.selectSlot);
    }
}
