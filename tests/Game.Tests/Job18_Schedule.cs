/*
 * Checks the schedule rotation and the game clock. The first test shows that a schedule change
 * only happens after a restart and while the game state is PLAY. It also shows each receiver
 * reacting: the lesson label, NPC footsteps and walk speed, the custom BGM and the change chime.
 * The second test runs the clock across midnight, checks the dial angles and the timer's single
 * instance. Timings assume 60 steps per game second.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using DarkTonic.MasterAudio;
using EasySelect;
using UnityEngine;
using Xunit;

public class Job18_Schedule : EngineTest
{
    static ScheduleData Data(int id, string key)
    {
        var d = ScriptableObject.CreateInstance<ScheduleData>();
        d.scheduleID = id;
        d.scheduleNameKey = key;
        return d;
    }

    [Fact]
    public void RotationRunsOnlyWhileEnabledInPlayAndReachesItsReceivers()
    {
        Make<EasySelectLangManagerBase>();
        var gm = Make<GameManager>();
        // GameManager is disabled so only the test changes its state; the save data is likewise
        // disabled.
        gm.enabled = false;
        gm.state = GameManager.GAME_STATE.PLAY;
        gm.saveData = Make<SaveDataReflect>();
        gm.saveData.enabled = false;
        gm.saveData.settingView = Make<BRABETROSettingViewManager>();

        var label = Make<ScheduleChangeLessonLabel>();
        label.view = Make<CanvasGroup>();
        label.label = Make<LocalizeText>(); label.label.label = label.gameObject.AddComponent<UnityEngine.UI.Text>();
        Make<ScheduleChangeEventSound>().soundName = "Chime";
        var npc = Make<ScheduleChangeNPCUpdate>();
        npc.eventSound = Make<AnimEventSound>();
        npc.materialChanger = Make<MaterialChanger>();
        npc.enemyData = Make<BTSetDataEnemy>();
        npc.enemyData.bt = npc.gameObject.AddComponent<BehaviorTree>();
        npc.defaultData = ScriptableObject.CreateInstance<EnemySettingData>();
        npc.silentFootStepData = ScriptableObject.CreateInstance<EnemySettingData>();
        npc.silentFootStepData.walkSpeed = 0.5f;

        var sm = Make<ScheduleManager>();
        sm.scheduleChangeTimeSec = 2f;
        // The default schedule with ID -1 is what the label shows until rotation starts.
        sm.defaultSchedule = Data(-1, "SYSTEM/Start");
        var silent = Data(3, "SYSTEM/Skip");
        silent.customBGM = true;
        silent.bgmName = "LessonBGM";
        sm.dataList = new List<ScheduleData> { silent, Data(9999, "SETTING/Language") };
        // 200 steps is longer than the 2-second change time, so the label still showing Start
        // proves nothing rotated on its own.
        EngineLoop.Step(200);
        Assert.Equal("Start", label.label.label.text);   // rotation is off until restarted

        // RestartSchedule applies the first entry at once with no step: label Skip, footsteps off,
        // walk speed 0.5 from the silent data and the lesson playlist, but no chime.
        Make<ScheduleManagerBridge>().RestartSchedule();
        Assert.Equal("Skip", label.label.label.text);
        Assert.False(npc.eventSound.footSetp.isEnabled);
        Assert.Equal(0.5f, (float)npc.enemyData.bt.GetVariable("SpeedWalk").GetValue());
        Assert.Equal("LessonBGM", MasterAudio.OnlyPlaylistController.PlaylistName);
        Assert.DoesNotContain("Chime", MasterAudio.PlayedSounds);

        gm.state = GameManager.GAME_STATE.PAUSE;
        // 200 steps paused, again longer than one change period, still produce no chime.
        EngineLoop.Step(200);
        Assert.DoesNotContain("Chime", MasterAudio.PlayedSounds);
        gm.state = GameManager.GAME_STATE.PLAY;
        // 125 steps is just past the 120 that 2 seconds take at 60 per second.
        EngineLoop.Step(125);                              // the queue refills without the 9999 entry
        Assert.Equal(3, sm.GetCurrentSchedule().scheduleID);
        Assert.Contains("Chime", MasterAudio.PlayedSounds);
    }

    [Fact]
    public void ClockCarriesIntoTheNextDayAndTheDialFollows()
    {
        var tm = Make<SimulatorTimeManager>();
        tm.timeSpeed = 60f;                                // one game second per frame
        tm.intervalSec = 1;                                // read every frame
        // From 23:59:50, 11 steps at one game second each reach 00:00:01 on day 1. The day
        // counter, checkHour and oncePerDayEvent move over exactly once.
        tm.timeData = new TimeDate { hour = 23, min = 59, sec = 50f, checkHour = 23 };
        int days = 0;
        tm.oncePerDayEvent.Subscribe(x => days++);
        TimeDate sent = null;
        UniRx.MessageBroker.Default.Receive<TimeDate>().Subscribe(x => sent = x);
        EngineLoop.Step(11);
        Assert.Equal(1, days);
        Assert.Equal((1, 0, 0, 24), (tm.timeData.day, tm.timeData.hour, tm.timeData.min, tm.timeData.checkHour));
        Assert.Equal("00:00", tm.timeString);
        // The broker receives the manager's own TimeDate instance, not a copy.
        Assert.Same(tm.timeData, sent);

        var clock = Make<ClockObject>();
        clock.bigHand = new GameObject("big"); clock.littleHand = new GameObject("little");
        // The clock is moved to 3:44:50, so 11 more steps bring it to 3:45:01.
        tm.timeData.hour = 3; tm.timeData.min = 44; tm.timeData.sec = 50f;
        EngineLoop.Step(11);                               // the dial follows the game clock to 3:45
        tm.stopTime = true;
        EngineLoop.Step(70);
        // 270 degrees is 45 of 60 minutes of a full turn.
        Assert.Equal(270f, System.MathF.Round(clock.bigHand.transform.localEulerAngles.z));      // minute hand
        // At 3:45 the hour hand is 3.75 × 30 = 112.5 degrees; MathF.Round rounds that half to the
        // even 112.
        Assert.Equal(112f, System.MathF.Round(clock.littleHand.transform.localEulerAngles.z));   // hour hand

        var timer = Make<GameTimer>();
        timer.StartTimer();
        EngineLoop.Step();
        Assert.Equal("00:00:00", timer.time);
        var second = Make<GameTimer>();                    // a later scene's copy removes itself
        EngineLoop.Step();
        // Unity's == on a destroyed object reports null, which is how the removed second timer is
        // detected.
        Assert.True(second == null);
    }
}
