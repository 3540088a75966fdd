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
        Make<EasySelectLangManagerBase>();
        var mv = Make<MessageView>();
        mv.view = mv.gameObject.AddComponent<CanvasGroup>();
        mv.text = Make<LocalizeText>(); mv.text.label = mv.text.gameObject.AddComponent<Text>();
        mv.audioSource = mv.gameObject.AddComponent<AudioSource>();
        mv.nextButton = Make<Button>();
        mv.idleTime = 1;
        var bridge = Make<MessageViewBridge>();
        bridge.data = ScriptableObject.CreateInstance<MessageViewData>();
        bridge.data.messageList = new List<MessageData>
        {
            new MessageData { messageKey = "SYSTEM/Yes" }, new MessageData { messageKey = "SYSTEM/QuitConfirm" },
        };
        int closed = 0;
        bridge.onComplateEvent.AddListener(() => closed++);
        EngineLoop.Step();

        bridge.Send();
        Assert.Equal(1f, mv.view.alpha);
        EngineLoop.Step(2);
        Assert.Equal("Y", mv.text.label.text);
        VirtualInput.Press("Enter");            // ignored while typing
        EngineLoop.Step(5);
        Assert.Equal("Yes", mv.text.label.text);
        Assert.True(mv.nextButton.gameObject.activeSelf);

        VirtualInput.Press("Enter");
        EngineLoop.Step(20);
        Assert.Equal("Quit the game?", mv.text.label.text);
        Assert.Equal(0, closed);
        VirtualInput.Press("Enter");
        EngineLoop.Step();
        Assert.Equal(0f, mv.view.alpha);
        Assert.Equal(1, closed);
        Assert.Equal(MessageView.STATE.IDLE_TIME, mv.state);

        mv.Show(bridge.data);                   // refused while idling
        Assert.Equal(0f, mv.view.alpha);
        EngineLoop.Step(61);
        Assert.Equal(MessageView.STATE.HIDE, mv.state);
        Assert.Equal(0, bridge.data.currentPoint);
    }
}
