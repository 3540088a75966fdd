/*
 * Drives the message box and the talk scene with simulated frames and key presses, then checks
 * text, visibility, state and completion events after each step. Each test wires its UI components
 * by hand and runs one step so their start-up code runs before anything is triggered. Step counts
 * are sized to outlast each typing, fade or idle period. Enter and Scroll presses made while text
 * is still typing are shown to be ignored.
 */
using System.Collections.Generic;
using EasySelect;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job14_Messages : EngineTest
{
    [Fact]
    public void AMessageTypesEachPageAdvancesOnEnterAndClosesAfterTheLast()
    {
        // The language manager must exist before the views, because assertions read the resolved
        // text of keys such as SYSTEM/Yes ("Yes") and SYSTEM/QuitConfirm ("Quit the game?") rather
        // than the keys themselves.
        Make<EasySelectLangManagerBase>();
        var mv = Make<MessageView>();
        mv.view = mv.gameObject.AddComponent<CanvasGroup>();
        mv.text = Make<LocalizeText>(); mv.text.label = mv.text.gameObject.AddComponent<Text>();
        mv.audioSource = mv.gameObject.AddComponent<AudioSource>();
        mv.nextButton = Make<Button>();
        // The 61-step wait after the last page is sized to outlast this idle time before the state
        // returns to HIDE.
        mv.idleTime = 1;
        var bridge = Make<MessageViewBridge>();
        bridge.data = ScriptableObject.CreateInstance<MessageViewData>();
        bridge.data.messageList = new List<MessageData>
        {
            new MessageData { messageKey = "SYSTEM/Yes" }, new MessageData { messageKey = "SYSTEM/QuitConfirm" },
        };
        int closed = 0;
        bridge.onComplateEvent.AddListener(() => closed++);
        // One step lets every component run its start-up code before the bridge sends anything.
        EngineLoop.Step();

        bridge.Send();
        Assert.Equal(1f, mv.view.alpha);
        // After two steps only the first character "Y" is on screen, which shows the page is typed
        // out rather than set at once.
        EngineLoop.Step(2);
        Assert.Equal("Y", mv.text.label.text);
        VirtualInput.Press("Enter");            // ignored while typing
        EngineLoop.Step(5);
        Assert.Equal("Yes", mv.text.label.text);
        // The next button appears only once the page is fully typed.
        Assert.True(mv.nextButton.gameObject.activeSelf);

        VirtualInput.Press("Enter");
        EngineLoop.Step(20);
        Assert.Equal("Quit the game?", mv.text.label.text);
        Assert.Equal(0, closed);
        VirtualInput.Press("Enter");
        EngineLoop.Step();
        Assert.Equal(0f, mv.view.alpha);
        Assert.Equal(1, closed);
        // Closing fires onComplateEvent exactly once and parks the box in IDLE_TIME instead of
        // going straight to HIDE.
        Assert.Equal(MessageView.STATE.IDLE_TIME, mv.state);

        mv.Show(bridge.data);                   // refused while idling
        Assert.Equal(0f, mv.view.alpha);
        EngineLoop.Step(61);
        Assert.Equal(MessageView.STATE.HIDE, mv.state);
        // The page pointer on the shared data is back at 0, so the next Send starts from the first
        // page.
        Assert.Equal(0, bridge.data.currentPoint);

        // A second bridge shares the same data, to check that a send during a busy box is queued
        // rather than merged with the running one.
        var other = Make<MessageViewBridge>();
        other.data = bridge.data;
        int otherClosed = 0;
        other.onComplateEvent.AddListener(() => otherClosed++);
        bridge.Send();
        other.Send();                           // the box is busy: waits instead of closing with the first
        EngineLoop.Step(7);
        VirtualInput.Press("Enter");
        EngineLoop.Step(20);
        VirtualInput.Press("Enter");
        EngineLoop.Step();
        // Two Enter presses finish only the first bridge's two pages: closed reaches 2 while
        // otherClosed stays 0.
        Assert.Equal((2, 0), (closed, otherClosed));
        EngineLoop.Step(61);
        Assert.Equal(1f, mv.view.alpha);        // then shows its own message
    }

    [Fact]
    public void TheTalkSceneTypesEachLineAndWaitsForScrollBeforeTheNext()
    {
        Make<EasySelectLangManagerBase>();
        var dm = Make<DokimemoManager>();
        dm.dokimemoCanvas = Make<CanvasGroup>(); dm.fadeCanvas = Make<CanvasGroup>();
        dm.talkGuiCanvas = Make<CanvasGroup>(); dm.charaImage = Make<CanvasGroup>();
        dm.nameLabel = Make<LocalizeText>(); dm.nameLabel.label = dm.nameLabel.gameObject.AddComponent<Text>();
        var body = Make<Text>();
        // The body text object is inactive while the typewriter is added and given its label, and
        // Unity delays Awake of a component added to an inactive object until activation, so its
        // start-up code sees bodyLabel set.
        body.gameObject.SetActive(false);
        dm.textLabel = body.gameObject.AddComponent<UITextTypeWriter>();
        dm.textLabel.bodyLabel = body;
        body.gameObject.SetActive(true);
        dm.scrollIcon = new GameObject("Icon");
        dm.voiceSource = dm.gameObject.AddComponent<AudioSource>();
        dm.scrollButtonKeyName = "Scroll";
        // Only the first line has a portrait and a voice (44100 samples at 44100 Hz, one second);
        // the second has neither, which the voice assertions rely on.
        dm.data = new List<DokimemoTalkData>
        {
            new DokimemoTalkData { name = "SYSTEM/Start", text = "SYSTEM/Yes", showMakinaImage = true, voice = AudioClip.Create("v", 44100, 1, 44100, false) },
            new DokimemoTalkData { name = "SYSTEM/Start", text = "SYSTEM/No" },
        };
        int done = 0;
        dm.onComplate.AddListener(() => done++);
        EngineLoop.Step();

        dm.ShowView();
        dm.ShowText();
        EngineLoop.Step(70);                    // the portrait fades in first
        Assert.Equal(1f, dm.charaImage.alpha);
        Assert.Equal("Start", dm.nameLabel.label.text);
        Assert.NotEqual("Yes", body.text);
        VirtualInput.Press("Scroll");           // ignored while typing
        EngineLoop.Step(30);
        Assert.Equal("Yes", body.text);
        Assert.True(dm.scrollIcon.activeSelf);
        // The first line's voice is playing once its text is fully typed.
        Assert.True(dm.voiceSource.isPlaying);

        VirtualInput.Press("Scroll");
        EngineLoop.Step(30);
        Assert.Equal("No", body.text);
        // Advancing to the voiceless second line stops the previous voice.
        Assert.False(dm.voiceSource.isPlaying);
        // 150 steps let the fade canvas reach 0 before the final scroll; done is still 0, so the
        // scene waits for input.
        EngineLoop.Step(150);
        Assert.Equal(0f, dm.fadeCanvas.alpha);
        Assert.Equal(0, done);
        VirtualInput.Press("Scroll");
        EngineLoop.Step();
        // The last scroll fires onComplate once and moves the manager to COMPLATE.
        Assert.Equal(1, done);
        Assert.Equal(DokimemoManager.STATE.COMPLATE, dm.currentState);
    }
}
