/*
 * Tests screen effects that start with a chase. A generic builder adds the chosen event to an
 * enemy and fills its ai, bt and aiAction fields by reflection. A helper turns IsChase on or off
 * and steps twice. The effects stay inactive until EnemyVersionManager moves to version two.
 */
using UnityEngine;
using Xunit;

public class Job23_ChaseScreens : EngineTest
{
    T Screen<T>() where T : EnemyEventBase
    {
        EnemyRig.Player();
        Make<EnemyVersionManager>();
        var enemy = new GameObject("Enemy");
        var bt = EnemyRig.Ai(enemy, false);
        var e = enemy.AddComponent<T>();
        e.eventManager = enemy.AddComponent<EnemyEventManager>();
        // GetField is used without a null check here, so T must declare all three fields or setup
        // throws.
        foreach (var (f, v) in new (string, object)[] { ("ai", EnemyRig.Off<EnemyBase>(enemy)), ("bt", bt),
            ("aiAction", EnemyRig.Off<AIActionManager>(enemy)) })
            typeof(T).GetField(f).SetValue(e, v);
        enemy.GetComponent<EnemyBase>().ai = bt;
        enemy.GetComponent<AIActionManager>().isExec = false;
        GameManager.Instance.AddEnemy(enemy.GetComponent<EnemyBase>());
        return e;
    }

    static void Chase(EnemyEventBase e, bool on)
    {
        e.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().SetVariableValue("IsChase", on);
        EngineLoop.Step(2);
    }

    [Fact]
    public void FromVersionTwoAChaseOpensWithTheMovieLetterbox()
    {
        var letter = Screen<EnemyMovieLetterEvent>();
        letter.movieLetter = Make<MovieLetterGUI>();
        letter.movieLetter.view = letter.movieLetter.gameObject.AddComponent<CanvasGroup>();
        EngineLoop.Step();
        Chase(letter, true);
        // Before UpdateVer2, a chase leaves the letterbox at alpha 0.
        Assert.Equal(0f, letter.movieLetter.view.alpha);
        Chase(letter, false);

        EnemyVersionManager.Instance.UpdateVer2();
        Chase(letter, true);
        Assert.Equal(EnemyMovieLetterEvent.STATE.SHOW, letter.state);
        // From version two, a chase shows the letterbox at full alpha and holds the enemy's tree
        // and event manager until the chase ends.
        Assert.Equal(1f, letter.movieLetter.view.alpha);
        Assert.False(letter.bt.enabled);
        Assert.Equal(EnemyEventManager.EVENT_STATE.EVENT, letter.eventManager.state);
        Chase(letter, false);
        Assert.Equal(EnemyMovieLetterEvent.STATE.WAIT, letter.state);
        Assert.Equal(0f, letter.movieLetter.view.alpha);
    }

    [Fact]
    public void FakeStaffRollRollsWithItsMusicUntilTheChaseEnds()
    {
        var roll = Screen<EnemyFakeStaffrollEvent>();
        roll.endroll = Make<EndrollSystem>();
        roll.endroll.endrollCanvas = roll.endroll.gameObject.AddComponent<CanvasGroup>();
        roll.endroll.playListName = "StaffRoll";
        EngineLoop.Step();
        EnemyVersionManager.Instance.UpdateVer2();
        Chase(roll, true);
        Assert.Equal(1f, roll.endroll.endrollCanvas.alpha);
        Assert.Equal("StaffRoll", DarkTonic.MasterAudio.MasterAudio.OnlyPlaylistController.PlaylistName);
        Chase(roll, false);
        Assert.Equal(0f, roll.endroll.endrollCanvas.alpha);
        // Ending the chase hides the roll, and the test expects the playlist to be back on
        // HorrorBGM.
        Assert.Equal("HorrorBGM", DarkTonic.MasterAudio.MasterAudio.OnlyPlaylistController.PlaylistName);
        Assert.Equal(EnemyFakeStaffrollEvent.STATE.WAIT, roll.state);
    }
}
