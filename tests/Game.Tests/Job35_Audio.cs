/*
 * Exercises the game's audio components inside the engine test harness: a sports-day live
 * announcer whose voice lines, caption text and canvas fade follow schedule changes and
 * player-state messages; small helpers that pass button presses, animation events and playlist
 * requests on to MasterAudio; and a telop window that shows a line only while its voice plays.
 * Each test builds its objects with Make, runs one EngineLoop.Step so start-up code runs, then
 * drives the components directly. It checks captions and audio sources, and the sounds and
 * playlists that MasterAudio records as played.
 */
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using EasySelect;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job35_Audio : EngineTest
{
    /// <summary>
    /// V wraps a single mono clip of 44100 samples at 44100 Hz, so every line lasts one second, and
    /// uses the key as both clip name and text key; the tests step 70 frames when they need a line
    /// to have finished.
    /// </summary>
    static EnemyVoiceData V(string key) => new EnemyVoiceData { voiceData = new List<EnemyVoiceClipData> {
        new EnemyVoiceClipData { clip = AudioClip.Create(key, 44100, 1, 44100, false), textKey = key } } };

    [Fact]
    public void AnnouncerSpeaksOnSportsDayReactsToApproachAndHidingAndSignsOff()
    {
        Make<EasySelectLangManagerBase>();
        Make<PlayerStateManager>().enabled = false;
        var sched = Make<ScheduleManager>(); sched.defaultSchedule = new ScheduleData();
        var live = Make<SportsDayLiveManager>();
        live.telopCanvas = Make<CanvasGroup>(); live.telopText = Make<Text>();
        live.liveAudio = live.gameObject.AddComponent<AudioSource>();
        live.player = new GameObject("player").transform; live.enemy = new GameObject("teacher").transform;
        live.enemy.position = new Vector3(0, 0, 8);
        live.startVoice = V("SYSTEM/Start"); live.approachVoice.Add(V("SYSTEM/Skip"));
        live.playerHideVoice = V("SYSTEM/Setting"); live.endVoice = V("SYSTEM/Quit");
        EngineLoop.Step();

        // Schedule 4 starts the live broadcast, which shows the canvas at full alpha and puts the
        // start line's caption up in the same call.
        sched.SetSchedule(new ScheduleData { scheduleID = 4 });
        Assert.Equal(1f, live.telopCanvas.alpha);
        Assert.Equal("Start", live.telopText.text);
        // Once the one-second start line is over, the caption falls back to the "・・・" placeholder.
        EngineLoop.Step(70);
        Assert.Equal("・・・", live.telopText.text);
        // This waits up to 700 frames for the next voice to begin, and the following assert
        // expects that voice to be the approach line.
        for (int i = 0; i < 700 && !live.liveAudio.isPlaying; i++) EngineLoop.Step();
        Assert.Equal("Skip", live.telopText.text);

        MessageBroker.Default.Publish(PlayerStateManager.PLAYER_STATE.HIDE);   // ignored: still talking
        Assert.Equal("Skip", live.telopText.text);
        // This lets the approach line end, so the direct call below is not cut off by a line still
        // playing.
        EngineLoop.Step(70);
        live.ApproachVoice();                                                 // its only set plays again
        Assert.True(live.liveAudio.isPlaying);
        EngineLoop.Step(70);
        // With the audio idle again, the same hide message now plays the hide line and shows its
        // caption.
        MessageBroker.Default.Publish(PlayerStateManager.PLAYER_STATE.HIDE);
        Assert.Equal("Settings", live.telopText.text);

        sched.SetSchedule(new ScheduleData { scheduleID = 1 });              // the end line cuts in
        Assert.Equal("Quit", live.telopText.text);
        // The canvas is hidden at once, even though the end line has only just started.
        Assert.Equal(0f, live.telopCanvas.alpha);
        // After thirty seconds of frames the end line has stopped, and the caption is back to the
        // placeholder.
        EngineLoop.Step(60 * 30);
        Assert.False(live.liveAudio.isPlaying);
        Assert.Equal("・・・", live.telopText.text);
    }

    [Fact]
    public void ButtonAnimationEventAndPlaylistHelpersPlayTheirGroups()
    {
        // GameManager and SaveDataReflect are created but disabled, so they exist in the scene
        // without their per-frame code running.
        var gm = Make<GameManager>(); gm.enabled = false;
        gm.saveData = gm.gameObject.AddComponent<SaveDataReflect>(); gm.saveData.enabled = false;
        gm.saveData.settingView = gm.gameObject.AddComponent<BRABETROSettingViewManager>();
        var click = Make<MAButtonSound>(); click.button = click.gameObject.AddComponent<Button>(); click.soundName = "Click";
        var step = Make<FootStepEvent>(); step.footStepSE = "Step";
        // Footsteps on AnimEventSound are switched off, so anim.Footstep below must add nothing to
        // PlayedSounds.
        var anim = Make<AnimEventSound>(); anim.danger.seName = "Danger"; anim.footSetp.isEnabled = false;
        // The locker-check voice plays its clip on its own AudioSource at volume 0.4 rather than
        // through MasterAudio, which is why it is checked on the source.
        anim.lockerCheck.sorce = anim.gameObject.AddComponent<AudioSource>(); anim.lockerCheck.clip = new AudioClip(); anim.lockerCheck.vol = 0.4f;
        // With useStreamSetting on, Exec is expected to start "School", not the stream playlist
        // name.
        var bgm = Make<MAPlayList>(); bgm.playListName = "School"; bgm.playListStreamName = "Stream"; bgm.useStreamSetting = true;
        EngineLoop.Step();

        click.button.Press();
        // The second call comes after isEnabled is set to false and must stay silent, which leaves
        // a single "Step" in the list.
        step.Footstep(); step.isEnabled = false; step.Footstep();
        anim.Danger(); anim.Footstep(); anim.LockerCheckVoice();
        bgm.Exec();
        Assert.Equal(new[] { "Click", "Step", "Danger" }, MasterAudio.PlayedSounds);
        Assert.True(anim.lockerCheck.sorce.isPlaying);
        Assert.Equal(0.4f, anim.lockerCheck.sorce.volume);
        Assert.Equal(new[] { "School" }, MasterAudio.PlayedPlaylists);
    }

    [Fact]
    public void TelopShowsTheLineWhileTheVoicePlaysThenRemovesItsWindow()
    {
        Make<EasySelectLangManagerBase>();
        var psm = Make<PlayerStateManager>(); psm.enabled = false;
        var telop = Make<TelopTextManager>();
        telop.telopGUIPrefab = PrefabAsset.Create("telopGUI");
        // The prefab carries a child Text named TelopText, which becomes the caption of each
        // window made from it.
        Make<Text>("TelopText", telop.telopGUIPrefab);
        telop.liveAudio = telop.gameObject.AddComponent<AudioSource>();
        telop.voiceData = V("SYSTEM/Skip");
        EngineLoop.Step();

        // Play creates the window from the prefab, so the only Text in the scene is its caption.
        telop.Play();
        var text = Object.FindObjectOfType<Text>();
        Assert.Equal("Skip", text.text);
        // When the line ends, the caption is emptied and the whole window is removed.
        EngineLoop.Step(70);
        Assert.Equal("", text.text);
        Assert.Null(Object.FindObjectOfType<Text>());

        // While the player is DEAD, Play starts no voice.
        psm.state = PlayerStateManager.PLAYER_STATE.DEAD;
        telop.Play();
        Assert.False(telop.liveAudio.isPlaying);
    }
}
