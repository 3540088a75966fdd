/*
 * Covers dungeon building, map tracking, the minimap key and key-item respawn. In the first test a
 * DungenCreateCheck, activated only after its fields are set, is expected to pass from LOAD to
 * CREATE. By then it has used the listed seed, scanned pathfinding once, shown the player and
 * culling again and fired its completion event. Each of the two item spots ends up keeping one of
 * the two key items. Moving the player into the named room then updates the map checker. The
 * second test checks that the map key only acts in PLAY and that RespawnKeyItem replaces a lost
 * key at its set point.
 */
using System.Collections.Generic;
using System.Linq;
using DunGen;
using EasySelect;
using Pathfinding;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job30_Dungeon : EngineTest
{
    /// <summary>
    /// The component is added to an inactive object, so its Unity startup waits until the test
    /// calls SetActive(true).
    /// </summary>
    static T Inactive<T>(string name) where T : Component
    {
        var go = new GameObject(name); go.SetActive(false);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Puts one child per item under a new spot on the tile, each carrying a Rigidbody, the item's
    /// id as PropGroupID and the item object.
    /// </summary>
    static KeyItemSelectorManager Spot(Tile tile, List<EasySelectInventoryData> items)
    {
        var spot = Make<KeyItemSelectorManager>("spot", tile.gameObject);
        foreach (var d in items)
        {
            var go = new GameObject("item" + d.itemID);
            go.transform.SetParent(spot.transform);
            go.AddComponent<Rigidbody>();
            go.AddComponent<GlobalProp>().PropGroupID = d.itemID;   // found by the spot itself
            go.AddComponent<SelectorInventoryItemObject>().itemData = d;
        }
        return spot;
    }

    [Fact]
    public void TheBuildUsesAListedSeedPlacesEachKeyItemOnceAndTracksTheRoomsVisited()
    {
        Make<EasySelectLangManagerBase>();
        Make<GameManager>().enabled = false;
        var psm = Make<PlayerStateManager>(); psm.enabled = false;
        var map = psm.mapChecker = Make<PlayerMapChecker>("player");
        psm.player = map.gameObject;
        // The label gets a Text so the room name can be read back as plain text.
        map.roomNameLable = Make<LocalizeText>(); map.roomNameLable.label = map.roomNameLable.gameObject.AddComponent<Text>();
        var inv = Make<EasySelectInventoryCore>();
        inv.dataBase = inv.gameObject.AddComponent<EasySelectInventoryDataBase>();
        for (int id = 1; id <= 2; id++)
        {
            var d = ScriptableObject.CreateInstance<EasySelectInventoryData>(); d.itemID = id;
            d.selectorData = ScriptableObject.CreateInstance<SelectorObjectData>();
            inv.dataBase.dataList.Add(d);
        }
        Make<KeyItemRandomSetManager>().itemData = inv.dataBase;
        Tile hall = Make<Tile>("hall"), room = Make<Tile>("room");
        hall.Bounds = new Bounds(Vector3.zero, Vector3.one * 10);
        room.Bounds = new Bounds(new Vector3(20, 0, 0), Vector3.one * 10);
        var d1 = Make<Doorway>("door", hall.gameObject); var d2 = Make<Doorway>("door", room.gameObject);
        d1.ConnectedDoorway = d2; d2.ConnectedDoorway = d1;
        // Only room carries a room name; its key "SYSTEM/Start" later shows on the label as
        // "Start".
        room.gameObject.AddComponent<DungenRoomName>().roomNameKey = "SYSTEM/Start";
        // Both spots start with both items; after the build each spot must hold exactly one, and
        // together they must hold ids 1 and 2.
        var spots = new[] { Spot(hall, inv.dataBase.dataList), Spot(room, inv.dataBase.dataList) };

        var c = Inactive<DungenCreateCheck>("dungeon");
        c.runtimeDungeon = c.gameObject.AddComponent<RuntimeDungeon>();
        c.runtimeDungeon.GenerateOnStart = false;
        c.pathFinder = c.gameObject.AddComponent<AstarPath>();
        c.pathFinder.graphs = new NavGraph[] { new RecastGraph() };
        c.arculling = c.gameObject.AddComponent<AdjacentRoomCulling>();
        c.loading = Make<LoadingView>(); c.loading.view = c.loading.gameObject.AddComponent<CanvasGroup>();
        // A single-entry seed list, so 4242 is the only seed the build can choose.
        c.seedList = ScriptableObject.CreateInstance<DungenSeedList>(); c.seedList.seedList = new List<int> { 4242 };
        // BuildMode and the completion listener are set before activation; culling is already off
        // right after activation.
        c.BuildMode();
        int done = 0;
        c.onComplateEvent.AddListener(() => done++);
        c.gameObject.SetActive(true);
        Assert.False(c.arculling.enabled);

        // After one step the state is LOAD, the player is hidden and the loading view is fully
        // opaque.
        EngineLoop.Step();
        Assert.Equal(DungenCreateCheck.DUNGE_STATE.LOAD, c.dungenState);
        Assert.False(psm.player.activeSelf);
        Assert.Equal(1f, c.loading.view.alpha);
        // Two more steps reach CREATE, with the seed used, one scan, the player and culling back
        // on and one completion.
        EngineLoop.Step(2);
        Assert.Equal(DungenCreateCheck.DUNGE_STATE.CREATE, c.dungenState);
        Assert.Equal(4242, c.runtimeDungeon.Generator.ChosenSeed);
        Assert.Equal(1, c.pathFinder.scanCount);        // the navmesh is rebuilt for the new rooms
        Assert.True(psm.player.activeSelf && c.arculling.enabled);
        Assert.Equal(1, done);
        // Single() throws unless a spot kept exactly one GlobalProp, so this also proves one item
        // per spot.
        var kept = spots.Select(s => s.GetComponentsInChildren<GlobalProp>().Single().PropGroupID).ToList();
        Assert.Equal(new[] { 1, 2 }, kept.OrderBy(x => x));
        Assert.Equal(1, KeyItemRandomSetManager.Instance.GetCreateCount(2));
        Assert.True(KeyItemRandomSetManager.Instance.IsLoopCreateMode());

        int changes = 0;
        map.onChangeMap.Subscribe(_ => changes++);
        // (20, 0, 0) is room's centre; one step later the map has changed once, the label shows
        // the room name, and hall, the tile through the doorway, is the only visible tile.
        psm.player.transform.position = new Vector3(20, 0, 0);
        EngineLoop.Step();
        Assert.Equal(1, changes);
        Assert.Equal("Start", map.roomNameLable.label.text);
        Assert.Same(room.GetComponent<DungenRoomName>(), map.inRoomList.Single());
        Assert.Equal(new List<Tile> { hall }, map.visibleTiles);
        Assert.Equal(1, map.GetTotalRoomCount());
        // A character on hall is expected to count as near with a range of 1.
        Assert.True(map.IsWithNear(hall.gameObject.AddComponent<DungenCharacter>(), 1));
    }

    [Fact]
    public void TheMapKeyTogglesTheFullMapInPlayAndALostKeyItemRespawns()
    {
        var gm = Make<GameManager>(); gm.enabled = false;
        // Created inactive so the key, sound name, maps and cameras are all set before the manager
        // starts.
        var mm = Inactive<MiniMapManager>("map");
        mm.keyCode = "Map"; mm.mapChangeSE = "MapSE";
        mm.defaultMap = new GameObject("mini"); mm.fullsizeMap = new GameObject("full");
        mm.minimapCam = Make<Camera>(); mm.minimapIconCam = Make<Camera>();
        mm.gameObject.SetActive(true);
        EngineLoop.Step();
        Assert.False(mm.fullsizeMap.activeSelf);
        // After start the full map is hidden and the icon camera size is 15.
        Assert.Equal(15f, mm.minimapIconCam.orthographicSize);
        Rewired.VirtualInput.Press("Map");
        EngineLoop.Step();
        Assert.True(mm.defaultMap.activeSelf);          // not in PLAY: ignored
        // Only after the state becomes PLAY does the key swap the maps, set the minimap camera
        // size to 80 and play the sound once.
        gm.state = GameManager.GAME_STATE.PLAY;
        Rewired.VirtualInput.Press("Map");
        EngineLoop.Step();
        Assert.True(mm.fullsizeMap.activeSelf && !mm.defaultMap.activeSelf);
        Assert.Equal(80f, mm.minimapCam.orthographicSize);
        Assert.Equal(new[] { "MapSE" }, DarkTonic.MasterAudio.MasterAudio.PlayedSounds);

        var key = ScriptableObject.CreateInstance<EasySelectInventoryData>(); key.itemID = 5;
        key.selectorData = ScriptableObject.CreateInstance<SelectorObjectData>();
        key.prefab = PrefabAsset.Create("Key");
        gm.inventoryGUI = Make<EasySelectInventoryGUI>(); gm.inventoryGUI.enabled = false;
        gm.inventoryGUI.inventory = Make<EasySelectInventoryCore>();
        // The lost key is found by the name set in targetName and carries the same item data.
        var lost = new GameObject("OldKey"); lost.AddComponent<Rigidbody>();
        lost.AddComponent<SelectorInventoryItemObject>().itemData = key;
        var r = Make<RespawnKeyItem>();
        r.targetName = "OldKey"; r.targetData = key; r.itemSetPoint = new GameObject("desk");
        r.itemSetPoint.transform.position = new Vector3(1, 2, 3);
        // After Respawn and one step the old object is destroyed and a new child stands at the set
        // point's position (1, 2, 3).
        r.Respawn();
        EngineLoop.Step();
        Assert.True(lost == null);
        Assert.Equal(new Vector3(1, 2, 3), r.itemSetPoint.transform.GetChild(0).position);
    }
}
