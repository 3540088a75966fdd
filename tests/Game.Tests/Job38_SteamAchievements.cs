/*
 * Runs an AI action sequence whose only action unlocks a Steam achievement. It checks that nothing
 * unlocks while no SteamManager exists, that the achievement unlocks once one does, and that
 * SteamAchievementsDelete removes it again.
 */
using System.Collections.Generic;
using Steamworks;
using UnityEngine;
using Xunit;

public class Job38_SteamAchievements : EngineTest
{
    /// <summary>
    /// Has is true only when the lookup succeeds and reports the achievement as earned.
    /// </summary>
    static bool Has(string key) => SteamUserStats.GetAchievement(key, out bool got) && got;

    [Fact]
    public void EventSequenceUnlocksOnlyUnderSteamAndDeleteClearsIt()
    {
        var mgr = Make<AIActionManager>();
        mgr.actionDataSet = Make<AIActionDataSet>(null, mgr.gameObject);
        var unlock = Make<ActionSteamAchievements>(null, mgr.actionDataSet.gameObject);
        unlock.achievementsKey = "EndingType03";
        mgr.actionDataSet.actionData = new List<AIAction> { unlock };
        EngineLoop.Step();

        mgr.Action();                       // no Steam client
        EngineLoop.Step(3);
        Assert.False(Has("EndingType03"));
        // Even without Steam the sequence runs to its end and returns to STOP, so Action can be
        // called again below.
        Assert.Equal(AIActionManager.STATE.STOP, mgr.actionState);

        Make<SteamManager>();
        mgr.Action();
        EngineLoop.Step(3);
        Assert.True(Has("EndingType03"));

        Make<SteamAchievementsDelete>().DeleteAchievements();
        Assert.False(Has("EndingType03"));
    }
}
