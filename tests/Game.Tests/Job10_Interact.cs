using EasySelect;
using HighlightPlus;
using Rewired;
using SensorToolkit;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job10_Interact : EngineTest
{
    static EasySelectBase Eye()
    {
        Make<EasySelectInventoryCore>();
        var eye = Make<EasySelectBase>();
        eye.raySensor = eye.gameObject.AddComponent<RaySensor>();
        var input = eye.gameObject.AddComponent<EasySelectInputUnityRewired>();
        input.selector = eye;
        return eye;
    }

    static EasySelectGUI Gui(EasySelectBase eye)
    {
        Make<EasySelectLangManagerBase>();
        var gui = eye.gameObject.AddComponent<EasySelectGUI>();
        gui.nameLabel = Make<LocalizeText>(); gui.nameLabel.label = gui.nameLabel.gameObject.AddComponent<Text>();
        gui.reticleImage = Make<Image>(); gui.defaultReticle = new Texture2D(16, 16);
        gui.longtapCanvas = Make<CanvasGroup>(); gui.longtapValueImg = Make<Image>(); gui.longtapValueText = Make<Text>();
        return gui;
    }

    static T Target<T>(string name) where T : SelectorObject
    {
        var go = new GameObject(name);
        go.SetActive(false);    // wired before Awake, as a scene is
        go.transform.position = new Vector3(0, 0, 2);
        go.AddComponent<BoxCollider>();
        var t = go.AddComponent<T>();
        t.data = ScriptableObject.CreateInstance<SelectorObjectData>();
        t.data.nameKey = "SYSTEM/Back";
        return t;
    }

    [Fact]
    public void LookingAtADoorHighlightsItAndInteractOpensIt()
    {
        Make<AstarPath>();
        var eye = Eye();
        var gui = Gui(eye);

        var door = Target<SelectorDoorObject>("Door");
        door.col = door.GetComponent<Collider>();
        door.target = new GameObject("Panel");
        door.target.transform.SetParent(door.transform);
        door.layerTarget = door.gameObject;
        door.open = new Vector3(0, 90, 0);
        door.highlightTarget = door.gameObject;
        door.gameObject.AddComponent<HighlightRaycastTrigger>();
        door.gameObject.AddComponent<HighLightPluseBridge>();
        door.gameObject.SetActive(true);
        EngineLoop.Step(2);

        Assert.Same(door, eye.interactTarget);
        Assert.True(door.GetComponent<HighlightEffect>().highlighted);
        Assert.Equal("Back", gui.nameLabel.label.text);

        VirtualInput.Press("Interact");
        EngineLoop.Step(60);
        Assert.True(door.isOpen);
        Assert.Equal(90f, door.target.transform.localEulerAngles.y, 1);
        Assert.True(door.col.isTrigger);
    }

    [Fact]
    public void HoldingALongTapLocksControlsFillsTheGaugeAndCompletesOnce()
    {
        var psm = Make<PlayerStateManager>(); psm.enabled = false;
        psm.player = new GameObject("Player");
        var fpc = psm.player.AddComponent<BaseFirstPersonControllerRewired>(); fpc.enabled = false;
        var eye = Eye();
        var gui = Gui(eye);
        var tap = Target<SelectorLongTapObject>("Box");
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
        VirtualInput.SetButton("Interact", false);
        EngineLoop.Step(2);
        Assert.True(fpc.isControll);
        Assert.Equal(0, done);

        VirtualInput.SetButton("Interact", true);
        EngineLoop.Step(120);
        Assert.Equal(1, done);
        Assert.True(fpc.isControll);
        Assert.Null(eye.interactTarget);
        Assert.Equal(0f, gui.longtapCanvas.alpha);
    }
}
