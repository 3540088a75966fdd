/*
 * Runs the save/load screen through button presses. In game mode, a save on one slot is confirmed,
 * stamped with today's date and followed by a typed delete notice that wipes every slot with a
 * dissolve effect and then raises the message box. In load mode, only the first slot responds, and
 * its confirmation can be declined and then accepted. Helpers build the confirm windows and slot
 * buttons the view needs.
 */
using System.Collections.Generic;
using EasySelect;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job15_SaveScreen : EngineTest
{
    /// <summary>
    /// Builds a confirm window with its canvas group, message objects and all four buttons, since
    /// the view may press any of yes, no, ok or cancel.
    /// </summary>
    static ConfirmWindow Confirm()
    {
        var c = Make<ConfirmWindow>();
        c.window = c.gameObject.AddComponent<CanvasGroup>();
        c.messageWindow = new GameObject("msg");
        c.messageText = Make<Text>();
        c.yesButton = Make<Button>(); c.noButton = Make<Button>(); c.okButton = Make<Button>(); c.canselButton = Make<Button>();
        return c;
    }

    /// <summary>
    /// Builds one slot with its labels, button and delete effect. The info label gets a
    /// LocalizeText pointing at itself, and the effect's image list holds mainImg, so the dissolve
    /// value is later read from mainImg.material.
    /// </summary>
    static SaveSlotButton Slot()
    {
        var s = Make<SaveSlotButton>();
        s.mainImg = Make<Image>(); s.mainImgLabel = Make<Text>(); s.dayLabel = Make<Text>(); s.infoLabel = Make<Text>();
        s.infoLabel.gameObject.AddComponent<LocalizeText>().label = s.infoLabel;
        s.button = Make<Button>();
        s.deleteEffect = Make<GUIDeleteEffect>();
        s.deleteEffect.imgMat = new Material((Shader)null); s.deleteEffect.textMat = new Material((Shader)null);
        s.deleteEffect.imgs = new List<Image> { s.mainImg };
        return s;
    }

    [Fact]
    public void SavingInGameModeWipesEverySlotAndShowsTheMessage()
    {
        Make<EasySelectLangManagerBase>();
        // A message view is in the scene so that msgBridge has a box to show after the wipe.
        var msg = Make<MessageView>();
        msg.view = msg.gameObject.AddComponent<CanvasGroup>();
        msg.text = Make<LocalizeText>(); msg.text.label = msg.text.gameObject.AddComponent<Text>();
        msg.audioSource = msg.gameObject.AddComponent<AudioSource>();
        msg.nextButton = Make<Button>();

        var v = Make<SaveDataView>();
        v.mode = SaveDataView.MODE.GAME;
        v.view = v.gameObject.AddComponent<CanvasGroup>();
        v.buttons = new List<SaveSlotButton> { Slot(), Slot() };
        v.backButton = Make<Button>();
        v.confirm = Confirm(); v.confirmLoad = Confirm(); v.confirmSaveComplate = Confirm();
        v.titleSave = new GameObject(); v.titleLoad = new GameObject();
        v.updateImg = new Sprite();
        v.saveDeleteView = Make<SaveDeleteMessageView>();
        v.saveDeleteView.window = v.saveDeleteView.gameObject.AddComponent<CanvasGroup>();
        // The type object stays inactive while its typewriter and LocalizeText are wired, so their
        // start-up code sees the label and the key SYSTEM/Start.
        var typeGo = new GameObject("type");
        typeGo.SetActive(false);
        var typeText = v.saveDeleteView.typeText = typeGo.AddComponent<UITextTypeWriter>();
        typeText.bodyLabel = typeGo.AddComponent<Text>();
        typeText.typeSpeedSec = 0.05f;
        var loc = typeGo.AddComponent<LocalizeText>();
        loc.label = typeText.bodyLabel; loc.key = "SYSTEM/Start";
        typeGo.SetActive(true);
        v.msgBridge = Make<MessageViewBridge>();
        v.msgBridge.data = ScriptableObject.CreateInstance<MessageViewData>();
        v.msgBridge.data.messageList = new List<MessageData> { new MessageData { messageKey = "SYSTEM/Start" } };
        int wiped = 0;
        v.onSaveDeleteEvent.AddListener(() => wiped++);
        EngineLoop.Step();

        v.Show();
        // Press returns true here, meaning the slot accepted the press and opened the save
        // confirmation.
        Assert.True(v.buttons[1].button.Press());
        Assert.True(v.backButton.Press());      // blocked while the dialog is up
        // The view is still visible, so the back press did not close the screen.
        Assert.Equal(1f, v.view.alpha);
        v.confirm.yesButton.Press();
        EngineLoop.Step(30);
        v.confirmSaveComplate.okButton.Press();
        // The slot's date label now shows today's date in yyyy/MM/dd form, which proves the save
        // reached the second slot.
        Assert.Equal(System.DateTime.Now.ToString("yyyy/MM/dd"), v.buttons[1].dayLabel.text);
        // Pressing OK on the save-complete dialog puts the view in EVENT and shows the delete
        // notice window.
        Assert.Equal(SaveDataView.STATE.EVENT, v.state);
        Assert.Equal(1f, v.saveDeleteView.window.alpha);
        EngineLoop.Step(30);
        // Five characters at 0.05 s each take 0.25 s, well inside the 30 steps, so the notice
        // reads "Start".
        Assert.Equal("Start", typeText.bodyLabel.text);

        // 360 steps, six seconds at 60 steps per second, let the wipe run to its end. After that,
        // onSaveDeleteEvent has fired once, even the untouched first slot is disabled with its
        // dissolve fade at 10, the notice is hidden and the message box is showing.
        EngineLoop.Step(60 * 6);
        Assert.Equal(1, wiped);
        Assert.False(v.buttons[0].button.interactable);
        Assert.Equal(10f, v.buttons[0].mainImg.material.GetFloat("_SourceGlowDissolveFade"));
        Assert.Equal(0f, v.saveDeleteView.window.alpha);
        Assert.Equal(MessageView.STATE.SHOW, msg.state);
    }

    [Fact]
    public void LoadModeOffersOnlyTheFirstSlotAndCanBeCancelled()
    {
        Make<EasySelectLangManagerBase>();
        var v = Make<SaveDataView>();
        v.mode = SaveDataView.MODE.LOAD;
        v.view = v.gameObject.AddComponent<CanvasGroup>();
        v.buttons = new List<SaveSlotButton> { Slot(), Slot() };
        v.backButton = Make<Button>();
        v.confirmLoad = Confirm(); v.confirmSaveComplate = Confirm();
        v.titleSave = new GameObject(); v.titleLoad = new GameObject();
        int loads = 0;
        v.onLoadComplate.AddListener(() => loads++);
        EngineLoop.Step();
        // After the first step, load mode shows the load title and hides the save title.
        Assert.True(v.titleLoad.activeSelf && !v.titleSave.activeSelf);

        // Press returns false for the second slot: in load mode only the first slot reacts.
        Assert.False(v.buttons[1].button.Press());
        v.buttons[0].button.Press();
        // Answering no returns the view to SELECT; the 30 steps after it give the dialog time to
        // close before the slot is pressed again.
        v.confirmLoad.noButton.Press();
        Assert.Equal(SaveDataView.STATE.SELECT, v.state);
        EngineLoop.Step(30);
        v.buttons[0].button.Press();
        v.confirmLoad.yesButton.Press();
        // Yes fires onLoadComplate once, without any step in between.
        Assert.Equal(1, loads);
    }
}
