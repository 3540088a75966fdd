/*
 * Covers debug aids. A DebugMode message sent through ActionSendMessage gives the player endless
 * stamina and life and slows the enemy. Capture mode disables every canvas it collected. DebugAI
 * walks an AIPath agent to its target, and SROptions registers itself and raises change events on
 * both of its event interfaces.
 */
using System.Collections.Generic;
using Pathfinding;
using SRDebugger.Internal;
using SRF.Service;
using UnityEngine;
using Xunit;

public class Job39_DebugOptions : EngineTest
{
    [Fact]
    public void DebugModeMessageGivesEndlessStaminaAndLifeAndCalmsTheEnemy()
    {
        var hide = Make<HideAreaManager>(); hide.enabled = false;
        var psm = Make<PlayerStateManager>(); psm.enabled = false;
        var body = Make<BaseFirstPersonControllerRewired>("player"); body.enabled = false;
        psm.player = body.gameObject;
        psm.life = body.gameObject.AddComponent<PlayerLife>(); psm.life.enabled = false;
        // Init is called by hand because the manager is disabled and its start-up code would not
        // run.
        psm.Init();
        var sync = Make<DebugModeSync>();
        sync.bfpc = body;
        sync.eec = sync.gameObject.AddComponent<EnemyEncounterChecker>(); sync.eec.enabled = false;
        sync.erwe = sync.gameObject.AddComponent<EnemyRoomWarpEvent>(); sync.erwe.enabled = false;
        // ActionSendMessage calls the method named in functionName on the target object, here
        // DebugModeSync's DebugMode.
        var send = Make<ActionSendMessage>(); send.target = sync.gameObject; send.functionName = "DebugMode";

        send.Exec(null);
        Assert.True(hide.isDebug);
        // Stamina and life are set to 999999 and stamina is also flagged infinite, which is how
        // debug mode makes them endless.
        Assert.Equal(999999f, body.staminaNow);
        Assert.True(body.staminaInfinite);
        Assert.Equal(999999f, psm.life.lifeNow);
        // The encounter check time is set to 1 and the room-warp event is switched off.
        Assert.Equal(1f, sync.eec.checkTime);
        Assert.False(sync.erwe.isEnabled);
    }

    [Fact]
    public void CaptureHidesTheGuiDebugAiWalksToItsTargetAndOptionsRegister()
    {
        var huds = new List<Canvas> { Make<Canvas>(), Make<Canvas>() };
        var cap = Make<CaptureMode>();
        var ai = Make<AIPath>("ai"); ai.maxSpeed = 5;
        var dbg = ai.gameObject.AddComponent<DebugAI>();
        dbg.target = new GameObject("goal").transform; dbg.target.position = new Vector3(3, 0, 0);
        // GetAllGUI collects the canvases that exist at that moment, so the HUD canvases must be
        // made before it and before Hide.
        cap.GetAllGUI();
        cap.Hide();
        Assert.All(huds, c => Assert.False(c.enabled));
        // Sixty frames at maxSpeed 5 are enough to cover the 3 units to the goal.
        EngineLoop.Step(60);
        Assert.True(Vector3.Distance(new Vector3(3, 0, 0), ai.transform.position) <= ai.endReachedDistance);

        SROptions.OnStartup();                              // Unity runs it before the first scene
        Assert.Contains(SROptions.Current, SRServiceManager.GetService<InternalOptionsRegistry>().containers);
        string a = null, b = null;
        SROptions.Current.PropertyChanged += (s, n) => a = n;
        ((System.ComponentModel.INotifyPropertyChanged)SROptions.Current).PropertyChanged += (s, e) => b = e.PropertyName;
        SROptions.Current.OnPropertyChanged("GodMode");
        Assert.Equal(("GodMode", "GodMode"), (a, b));
    }
}
