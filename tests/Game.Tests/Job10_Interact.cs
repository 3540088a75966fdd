/*
 * Tests the EasySelect interaction layer. Eye assembles a selector with a ray sensor, Rewired
 * input and a GUI, and Target makes a selectable object at z 2 whose data name key resolves to
 * Back. Each test then wires a kind of target and steps the engine to check targeting and
 * highlighting, door and drawer open and close states, long-tap holds, key-locked objects, an
 * attach offset and range highlights.
 */
using System.Collections.Generic;
using EasySelect;
using HighlightPlus;
using Rewired;
using SensorToolkit;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job10_Interact : EngineTest
{
    /// <summary>
    /// The inventory core and the language manager are made before the selector. The returned GUI
    /// gives access to the selector and, through its GameObject, to the input component.
    /// </summary>
    static EasySelectGUI Eye()
    {
        Make<EasySelectInventoryCore>();
        Make<EasySelectLangManagerBase>();
        var eye = Make<EasySelectBase>();
        eye.raySensor = eye.gameObject.AddComponent<RaySensor>();
        eye.gameObject.AddComponent<EasySelectInputUnityRewired>().selector = eye;
        var gui = eye.gameObject.AddComponent<EasySelectGUI>();
        gui.selector = eye;
        gui.nameLabel = Make<LocalizeText>(); gui.nameLabel.label = gui.nameLabel.gameObject.AddComponent<Text>();
        gui.reticleImage = Make<Image>(); gui.defaultReticle = new Texture2D(16, 16);
        gui.longtapCanvas = Make<CanvasGroup>(); gui.longtapValueImg = Make<Image>(); gui.longtapValueText = Make<Text>();
        return gui;
    }

    static T Target<T>(string name) where T : SelectorObject
    {
        var go = new GameObject(name);
        go.SetActive(false);    // wired before Awake, as a scene is
        // The object sits 2 units along z with a box collider, which puts it where the selector's
        // ray finds it within two steps.
        go.transform.position = new Vector3(0, 0, 2);
        go.AddComponent<BoxCollider>();
        var t = go.AddComponent<T>();
        t.data = ScriptableObject.CreateInstance<SelectorObjectData>();
        // The key SYSTEM/Back is shown as Back on the GUI name label.
        t.data.nameKey = "SYSTEM/Back";
        return t;
    }

    [Fact]
    public void LookingAtADoorHighlightsItAndInteractOpensIt()
    {
        Make<AstarPath>();
        var gui = Eye();

        var door = Target<SelectorDoorObject>("Door");
        door.col = door.GetComponent<Collider>();
        door.target = new GameObject("Panel");
        door.target.transform.SetParent(door.transform);
        door.layerTarget = door.gameObject;
        // The open angle is 90 degrees about y; after 60 steps the panel reaches it and the door
        // collider becomes a trigger.
        door.open = new Vector3(0, 90, 0);
        door.highlightTarget = door.gameObject;
        door.gameObject.AddComponent<HighlightRaycastTrigger>();
        door.gameObject.AddComponent<HighLightPluseBridge>();
        door.gameObject.SetActive(true);
        EngineLoop.Step(2);

        Assert.Same(door, gui.selector.interactTarget);
        // Targeting the door turns on its HighlightEffect through the raycast trigger and the
        // bridge added above.
        Assert.True(door.GetComponent<HighlightEffect>().highlighted);
        Assert.Equal("Back", gui.nameLabel.label.text);

        VirtualInput.Press("Interact");
        EngineLoop.Step(60);
        Assert.True(door.isOpen);
        Assert.Equal(90f, door.target.transform.localEulerAngles.y, 1);
        Assert.True(door.col.isTrigger);

        // Hiding drops the target and the input while the key is down; the next press still acts.
        var input = gui.GetComponent<EasySelectInputUnityRewired>();
        VirtualInput.SetButton("Interact", true); EngineLoop.Step(60);
        // With the input disabled, publishing a null SelectorObject clears the selected target
        // while the key is still held; the key is then released and pressed again with input
        // enabled.
        input.inputEnabled = false; UniRx.MessageBroker.Default.Publish<SelectorObject>(null);
        VirtualInput.SetButton("Interact", false); EngineLoop.Step();
        input.inputEnabled = true; VirtualInput.Press("Interact"); EngineLoop.Step(60);
        Assert.True(door.isOpen);
    }

    [Fact]
    public void LosingTheTargetWhileAnotherIsInViewTargetsTheOther()
    {
        var gui = Eye();
        var near = Target<SelectorExecuteObject>("Near");
        var far = Target<SelectorExecuteObject>("Far");
        // Near stays at z 2 and far moves to z 4; both are in view, and near is targeted first.
        far.transform.position = new Vector3(0, 0, 4);
        near.gameObject.SetActive(true); far.gameObject.SetActive(true);
        EngineLoop.Step(2);
        Assert.Same(near, gui.selector.interactTarget);
        // After near leaves, the selector moves to far within two steps instead of ending with no
        // target.
        near.ExitTrigger();
        EngineLoop.Step(2);
        Assert.Same(far, gui.selector.interactTarget);
    }

    [Fact]
    public void AnAttachedObjectSitsAtItsTargetPlusTheOffset()
    {
        var follow = Make<AttachTransform>();
        follow.target = new GameObject("Hand").transform;
        follow.target.position = new Vector3(1, 0, 0);
        follow.useOffset = true; follow.offset = new Vector3(0, 1, 0);
        EngineLoop.Step();
        // Position is target plus offset: (1,0,0) + (0,1,0) = (1,1,0).
        Assert.Equal(new Vector3(1, 1, 0), follow.transform.position);
    }

    [Fact]
    public void ARangeHighlightStaysWhileThePlayerIsNearWhenAnotherItemGoes()
    {
        // The player is on layer 8, and each item's trigger detects the mask 1 << 8.
        Make<CharacterController>("Player").gameObject.layer = 8;
        HighlightEffect Item(float x)
        {
            var go = new GameObject("Key");
            go.transform.position = new Vector3(x, 0, 2);
            go.AddComponent<BoxCollider>(); go.AddComponent<Rigidbody>(); go.AddComponent<HighLightPluseBridge>();
            go.AddComponent<HighLightTrigger>().DetectsOnLayers = 1 << 8;
            return go.AddComponent<HighlightEffect>();
        }
        var first = Item(0); var next = Item(1);
        EngineLoop.Step(2);
        Assert.True(first.highlighted && next.highlighted);
        // Destroying the first item does not turn off the highlight on the second, which is still
        // near the player.
        Object.Destroy(first.gameObject);
        EngineLoop.Step(2);
        Assert.True(next.highlighted);
    }

    [Fact]
    public void ResetToClosedLeavesDoorsAndDrawersShutAndSolid()
    {
        Make<AstarPath>();
        var dr = Target<SelectorDrawerObject>("Drawer");
        var door = Target<SelectorDoorObject>("Door");
        dr.col = dr.GetComponent<Collider>(); door.col = door.GetComponent<Collider>();
        dr.target = dr.gameObject; door.target = door.layerTarget = door.gameObject;
        // A SCALE door moves its own scale between close (1,1,1) and open (2,2,2) instead of
        // rotating.
        door.doorType = SelectorDoorObject.DOORTYPE.SCALE;
        door.open = new Vector3(2, 2, 2); door.close = Vector3.one;
        dr.gameObject.SetActive(true); door.gameObject.SetActive(true);
        dr.DrawerExec(); door.DoorExec();
        EngineLoop.Step(60);
        Assert.True(dr.col.isTrigger && door.col.isTrigger && door.transform.localScale.x == 2);
        // SetCloseState restores both objects at once, with no steps: the colliders become solid
        // and the door's scale returns to one.
        dr.SetCloseState(); door.SetCloseState();
        Assert.False(dr.col.isTrigger || door.col.isTrigger);
        Assert.Equal(Vector3.one, door.transform.localScale);
    }

    [Fact]
    public void HoldingALongTapLocksControlsFillsTheGaugeAndCompletesOnce()
    {
        // The state manager and controller are disabled, so only their fields take part;
        // fpc.isControll shows whether the long tap has locked movement.
        var psm = Make<PlayerStateManager>(); psm.enabled = false;
        psm.player = new GameObject("Player");
        var fpc = psm.player.AddComponent<BaseFirstPersonControllerRewired>(); fpc.enabled = false;
        var gui = Eye();
        var tap = Target<SelectorLongTapObject>("Box");
        // With gainValue 50, 30 held steps give a canvas alpha of 0.6 and a gauge reading of 24%.
        tap.gainValue = 50;
        int done = 0;
        tap.onInteractComplateEvent.AddListener(() => done++);
        tap.gameObject.SetActive(true);
        EngineLoop.Step(2);

        VirtualInput.SetButton("Interact", true);
        EngineLoop.Step(30);
        Assert.False(fpc.isControll);
        Assert.Equal(0.6f, gui.longtapCanvas.alpha);
        Assert.Equal("24%", gui.longtapValueText.text);
        tap.ExitTrigger();                      // the box leaves the view while held
        EngineLoop.Step(2);
        tap.ResetTrigger();
        EngineLoop.Step(30);
        Assert.True(fpc.isControll);            // the tap ended and stays cancelled until release
        Assert.False(tap.isLongTap);
        Assert.Equal(0, done);

        // After the cancelled hold, the key must be released; a fresh hold of 120 steps completes
        // the tap exactly once, then the target clears and the gauge hides.
        VirtualInput.SetButton("Interact", false);
        EngineLoop.Step();
        VirtualInput.SetButton("Interact", true);
        EngineLoop.Step(120);
        Assert.Equal(1, done);
        Assert.True(fpc.isControll);
        Assert.Null(gui.selector.interactTarget);
        Assert.Equal(0f, gui.longtapCanvas.alpha);
    }

    [Fact]
    public void ALockNeedsTheKeyInTheSelectedSlotAndUsesItUp()
    {
        var key = ScriptableObject.CreateInstance<EasySelectInventoryData>();
        // The key is item 7 with a stack of one, and its prefab can be spawned into the hand.
        key.itemID = 7; key.maxValue = 1;
        key.selectorData = ScriptableObject.CreateInstance<SelectorObjectData>();
        key.prefab = PrefabAsset.Create("Key");
        key.prefab.AddComponent<Rigidbody>(); key.prefab.AddComponent<SelectorInventoryItemObject>();
        var inv = Make<EasySelectInventoryCore>();
        inv.dataBase = inv.gameObject.AddComponent<EasySelectInventoryDataBase>();
        inv.dataBase.dataList = new List<EasySelectInventoryData> { key };
        var pm = inv.prefabManager = inv.gameObject.AddComponent<EasySelectInventoryPrefabManager>();
        pm.inventory = inv; pm.itemRoot = new GameObject("Hand").transform;
        pm.input = inv.gameObject.AddComponent<EasySelectInventoryInputBase>();
        pm.input.inventory = inv;
        var lk = Target<SelectorIInventoryItemUseObject>("Lock");
        lk.targetItemData = key;
        // While the key is missing, the lock shows its own data; once the key is held, data
        // changes to possessionItemsData, so nameKey becomes SYSTEM/Yes.
        lk.notPossessionItemsData = lk.data;
        lk.possessionItemsData = ScriptableObject.CreateInstance<SelectorObjectData>();
        lk.possessionItemsData.nameKey = "SYSTEM/Yes";
        int opened = 0, refused = 0;
        lk.onInteractComplateEvent.AddListener(() => opened++);
        lk.onInteractErrorEvent.AddListener(() => refused++);
        lk.gameObject.SetActive(true);
        EngineLoop.Step();

        // Interacting without the key raises the error event only.
        lk.InteractStart();
        Assert.Equal(1, refused);
        // Adding the key also spawns it in the hand as pm.currentItem.
        inv.AddItem(7);
        Assert.Equal("SYSTEM/Yes", lk.data.nameKey);
        Assert.NotNull(pm.currentItem);
        // With the key held, one interaction completes the lock, which is destroyed by the next
        // step along with the held key; the key's count falls to 0. The == null checks use Unity's
        // destroyed-object equality.
        lk.InteractStart();
        EngineLoop.Step();
        Assert.Equal(1, opened);
        Assert.True(lk == null);
        Assert.Equal(0, inv.GetItemValue(7));
        Assert.True(pm.currentItem == null);
    }
}
