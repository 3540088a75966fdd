/*
 * Checks the enemy's start, chase and voice handling. An enemy stays inactive until started. A
 * chase plays a discover sound and found voice with a telop, and the chase music follows two
 * seconds later. Losing the player plays the lost voice and restores the horror music. Further
 * tests check that a set of OBS voice lines counts as playing whichever line is chosen, and that
 * tree data scales run speed by the saved difficulty without resetting IsChase.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using DarkTonic.MasterAudio;
using EasySelect;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job19_EnemyCore : EngineTest
{
    /// <summary>
    /// Makes a voice set with one clip whose name and text key are both key, so the telop shows the
    /// localized text of key.
    /// </summary>
    static EnemyVoiceData Voice(string key)
    {
        var v = ScriptableObject.CreateInstance<EnemyVoiceData>();
        v.voiceData = new List<EnemyVoiceClipData> { new EnemyVoiceClipData { clip = new AudioClip { name = key }, textKey = key } };
        return v;
    }

    [Fact]
    public void StartedEnemyChasesWithVoiceAndMusicThenLosesThePlayer()
    {
        Make<EasySelectLangManagerBase>();
        // These managers only need to exist; disabling them keeps their per-frame code from
        // running during the test.
        foreach (MonoBehaviour m in new MonoBehaviour[] { Make<GameManager>(), Make<PlayerStateManager>(), Make<EnemyVersionManager>() })
        {
            m.enabled = false;
        }
        var voice = Make<EnemyVoiceManager>();
        voice.telopText = Make<Text>();
        voice.shape = Make<BlendShapeUtil>();
        voice.shape.audio = voice.gameObject.AddComponent<AudioSource>();
        voice.foundPlayerData = Voice("SYSTEM/Start");
        voice.lostPlayerData = Voice("SYSTEM/Skip");
        voice.hideShowData = Voice("hide");

        var enemy = Make<EnemyBase>();
        enemy.ai = enemy.gameObject.AddComponent<BehaviorTree>();
        // The tree starts disabled with IsChase false, so nothing chases before StartEnemy.
        enemy.ai.enabled = false;
        enemy.ai.SetVariableValue("IsChase", false);
        enemy.hideEvent = Make<EnemyHideEvent>();
        enemy.hideEvent.enabled = false;
        enemy.eventManager = Make<EnemyEventManager>();
        var eyes = new GameObject("eyes");
        eyes.SetActive(false);
        enemy.startEnabledObject = new List<GameObject> { eyes };
        EngineLoop.Step();
        Assert.False(enemy.gameObject.activeSelf);          // waits for its start

        enemy.gameObject.SetActive(true);                   // as EnemyStartUtil.EnemyStart does
        enemy.StartEnemy();
        // StartEnemy switches on the start-enabled objects and the behaviour tree.
        Assert.True(eyes.activeSelf && enemy.ai.enabled);

        enemy.ai.SetVariableValue("IsChase", true);
        EngineLoop.Step();
        // One step after IsChase turns true, the discover sound has played and the telop shows the
        // found voice's text.
        Assert.Contains("DiscoverSE", MasterAudio.PlayedSounds);
        Assert.Equal("Start", voice.telopText.text);
        EngineLoop.Step(130);                               // the chase music follows 2 s later
        Assert.Equal("Chase", MasterAudio.OnlyPlaylistController.PlaylistName);

        // The found voice's audio is stopped before the chase ends; then the lost voice's text
        // appears and the playlist returns to HorrorBGM.
        voice.shape.audio.Stop();
        enemy.ai.SetVariableValue("IsChase", false);
        EngineLoop.Step();
        Assert.Equal("Skip", voice.telopText.text);
        Assert.Equal("HorrorBGM", MasterAudio.OnlyPlaylistController.PlaylistName);
    }

    [Fact]
    public void ObsVoiceCountsAsPlayingWhicheverLineOfItsSetIsHeard()
    {
        Make<EasySelectLangManagerBase>();
        Make<PlayerStateManager>().enabled = false;
        var voice = Make<EnemyVoiceManager>();
        voice.telopText = Make<Text>();
        voice.shape = Make<BlendShapeUtil>();
        voice.shape.audio = voice.gameObject.AddComponent<AudioSource>();
        var obs = Voice("a");
        // A second line is added to the same set, so either a or b may be chosen.
        obs.voiceData.Add(new EnemyVoiceClipData { clip = new AudioClip { name = "b" }, textKey = "b" });
        voice.obsEventData = new List<EnemyVoiceData> { obs };
        EngineLoop.Step();
        voice.PlayOBSVoice(0);
        // Repeating the check 20 times shows the set counts as playing whichever of its lines is
        // sounding.
        for (int i = 0; i < 20; i++)
            Assert.True(voice.IsPlayOBSVoice(0));   // ActionOBSEventVoice waits on this
        voice.shape.audio.Stop();
        EngineLoop.Step();
        // One step after the audio stops, the telop is cleared and isPlayVoice is false.
        Assert.Equal("", voice.telopText.text);
        Assert.False(voice.isPlayVoice);
    }

    [Fact]
    public void TreeDataScalesRunSpeedByDifficultyAndKeepsTheChase()
    {
        Application.persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "job19_" + System.Guid.NewGuid());
        // HARD is saved to a fresh temporary directory, and UpdateData then reads it back.
        Make<LevelManager>().Save(LevelManager.LEVEL.HARD);
        var set = Make<BTSetDataEnemy>();
        set.bt = set.gameObject.AddComponent<BehaviorTree>();
        var data = ScriptableObject.CreateInstance<EnemySettingData>();
        data.walkSpeed = 2f;
        data.runSpeed = 4f;
        set.UpdateData(data);
        // On HARD the run speed 4 becomes 6, 1.5 times, while walk speed stays 2.
        Assert.Equal(6f, (float)set.bt.GetVariable("SpeedRun").GetValue());
        Assert.Equal(2f, (float)set.bt.GetVariable("SpeedWalk").GetValue());
        Assert.Equal(4f, data.runSpeed);                    // the shared asset is untouched

        set.bt.SetVariableValue("IsChase", true);
        set.UpdateData(data);                               // a schedule change mid-chase
        // IsChase keeps its true value through UpdateData.
        Assert.True((bool)set.bt.GetVariable("IsChase").GetValue());
    }
}
