/*
 * Drives one hiding locker through four stages: the player enters it, an enemy locks it, the enemy
 * opens it, and the player enters again and leaves with the interact key. At each stage the test
 * checks the shared PlayerStateManager.Instance: its state, the player's position, which Rewired
 * map is on, and which colliders and inputs are disabled. A MessageBroker subscription records
 * every PLAYER_STATE that gets published, so the test can check which states are broadcast and
 * which are only set.
 */
using BehaviorDesigner.Runtime;
using EasySelect;
using Rewired;
using UnityEngine;
using Xunit;
using S = PlayerStateManager.PLAYER_STATE;

public class Job07_Hiding : EngineTest
{
    [Fact]
    public void LockerHidesThePlayerTheEnemyLocksItAndTheExitKeyLeaves()
    {
        // BuildGame sets up the GameManager and the PlayerStateManager singleton that every later
        // assert reads.
        var gm = Job05_GameState.BuildGame();
        var psm = PlayerStateManager.Instance;
        var locker = Make<HideObject>("Locker");
        locker.selectorObject = Make<SelectorExecuteObject>();
        // The selector's completion event is what calls Exec, so InteractStart at the first stage
        // enters the locker through the normal interact path.
        locker.selectorObject.onInteractComplateEvent.AddListener(locker.Exec);
        locker.hidePoint = new GameObject("HidePoint").transform;
        // The hide point is at z 5 and the exit point at z 3; these are the positions asserted
        // after entering and after leaving.
        locker.hidePoint.position = new Vector3(0, 0, 5);
        locker.exitPoint = new GameObject("ExitPoint").transform;
        locker.exitPoint.position = new Vector3(0, 0, 3);
        locker.enemyFoundMovePoint = new GameObject("FoundPoint");
        var col = locker.gameObject.AddComponent<BoxCollider>();
        locker.colliderObjects.Add(col);
        // Only HIDE reaches this list, so ENTER_MOVE is set on the manager but never published.
        var told = new System.Collections.Generic.List<S>();
        UniRx.MessageBroker.Default.Receive<S>().Subscribe(told.Add);
        EngineLoop.Step();
        gm.state = GameManager.GAME_STATE.PLAY;
        EngineLoop.Step();

        locker.selectorObject.InteractStart();
        Assert.Equal(S.ENTER_MOVE, psm.state);
        // On entering, the locker's collider, the selector input and the schedule manager all turn
        // off at once, before any step runs.
        Assert.False(col.enabled || psm.selector.inputEnabled || ScheduleManager.Instance.onEnabled);
        Assert.True(ReInput.players.GetPlayer(0).controllers.maps.IsEnabled("Hide"));
        EngineLoop.Step(70);
        Assert.Equal(S.HIDE, psm.state);
        Assert.Equal(5f, psm.player.transform.position.z, 3);
        Assert.False(gm.inventoryInput.inputEnabled);
        Assert.Equal(new[] { S.HIDE }, told);

        var found = new SharedGameObject();
        // The behaviour-tree task runs on its own, outside any tree, so each shared variable needs
        // a fresh instance; OnUpdate stores the locker's found point in foundPoint.
        var task = new LockPlayerHideArea { foundPoint = found, foundAnim = new SharedAnimClip(), shapeData = new SharedBlendShapeDataList() };
        Assert.Equal(BehaviorDesigner.Runtime.Tasks.TaskStatus.Success, task.OnUpdate());
        Assert.Same(locker.enemyFoundMovePoint, found.Value);
        // While the enemy holds the lock, pressing interact does nothing and the player stays in
        // HIDE.
        VirtualInput.Press("Interact");
        EngineLoop.Step(40);
        Assert.Equal(S.HIDE, psm.state);

        // The open task forces the player out to the exit point at z 3 and restores the collider,
        // inputs and the Default map.
        new LockPlayerHideAreaOpen { foundPoint = found, openAnim = new SharedAnimClip() }.OnUpdate();
        EngineLoop.Step(40);
        Assert.Equal(S.NOMAL, psm.state);
        Assert.Equal(3f, psm.player.transform.position.z, 3);
        Assert.True(col.enabled && psm.selector.inputEnabled && ScheduleManager.Instance.onEnabled);
        Assert.True(ReInput.players.GetPlayer(0).controllers.maps.IsEnabled("Default"));

        // Calling Exec directly enters without the selector; with no lock, interact now leaves and
        // the current hide area is cleared.
        locker.Exec();
        EngineLoop.Step(70);
        Assert.Equal(S.HIDE, psm.state);
        VirtualInput.Press("Interact");
        EngineLoop.Step(40);
        Assert.Equal(S.NOMAL, psm.state);
        Assert.Null(psm.GetCurrentHidearea());
        Assert.True(gm.inventoryInput.inputEnabled);
    }
}
