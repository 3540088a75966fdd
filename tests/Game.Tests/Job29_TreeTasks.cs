/*
 * Runs behaviour-tree tasks one at a time, outside any tree. Run assigns the owner, calls OnStart
 * and returns the first OnUpdate; later bare OnUpdate calls re-evaluate a task without restarting
 * it. The first test covers the range-sensor tasks and the path stop, start and setting tasks on
 * an AIPath. The second checks MoveForward over 60 steps. The third builds three tiles, two of
 * them joined by a doorway pair and one standing apart at x = 40, and checks that the waypoint and
 * trap tasks pick only from the joined rooms, keep a preset target, and fail once the enemy is out
 * of range.
 */
using System.Collections.Generic;
using BehaviorDesigner.Integrations.SensorToolkit;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using DunGen;
using Pathfinding;
using SensorToolkit;
using UnityEngine;
using Xunit;

public class Job29_TreeTasks : EngineTest
{
    /// <summary>
    /// Wraps an object in a SharedGameObject so tasks can take it as a tree variable.
    /// </summary>
    static SharedGameObject Var(GameObject go) => new SharedGameObject { Value = go };

    static TaskStatus Run(Task t, GameObject owner)
    {
        t.gameObject = owner;
        t.OnStart();
        return t.OnUpdate();
    }

    [Fact]
    public void TheEnemySensesThePlayerThroughItsEyesAndStopsAndRestartsItsPath()
    {
        var enemy = new GameObject("enemy");
        var path = enemy.AddComponent<AIPath>();
        var eyes = Make<RangeSensor>("eyes", enemy);
        // In manual mode the sensor does not refresh on its own; the PulseSensor task run first
        // does the refresh.
        eyes.SensorUpdateMode = RangeSensor.UpdateMode.Manual;
        eyes.SensorRange = 30;
        var player = new GameObject("player") { tag = "Player" };
        player.AddComponent<BoxCollider>();
        player.transform.position = new Vector3(0, 0, 6);
        // An untagged crate sits at z = 3, between the enemy at the origin and the player at z =
        // 6.
        Make<BoxCollider>("crate").transform.position = new Vector3(0, 0, 3);
        EngineLoop.Step();

        Assert.Equal(TaskStatus.Success, Run(new PulseSensor { target = Var(eyes.gameObject) }, enemy));
        var nearest = new SensorGetNearest { target = Var(eyes.gameObject), tag = new SharedString { Value = "Player" },
            name = new SharedString(), storeNearest = new SharedGameObject() };
        Assert.Equal(TaskStatus.Success, Run(nearest, enemy));
        Assert.Same(player, nearest.storeNearest.Value);
        // With P at z = 9, the player is 3 away and the crate 6 away, so even with an empty tag
        // filter the player is expected as nearest.
        var toPoint = new SensorGetNearestToPoint { target = Var(eyes.gameObject), P = new SharedVector3 { Value = new Vector3(0, 0, 9) },
            tag = new SharedString(), name = new SharedString(), storeNearest = new SharedGameObject() };
        Assert.Equal(TaskStatus.Success, Run(toPoint, enemy));
        Assert.Same(player, toPoint.storeNearest.Value);

        var check = new RangerSensorCheck { sensorObject = Var(eyes.gameObject), player = Var(player) };
        Assert.Equal(TaskStatus.Success, Run(check, enemy));
        // Moving the player to z = 12 makes the same task fail on re-evaluation, after which the
        // sensor range reads 8 instead of the 30 set above.
        player.transform.position = new Vector3(0, 0, 12);
        Assert.Equal(TaskStatus.Failure, check.OnUpdate());
        Assert.Equal(8f, eyes.SensorRange);

        // Stopping sets isStopped and clears both canMove and canSearch; AsterMoveStart below
        // reverses all three.
        Assert.Equal(TaskStatus.Success, Run(new AsterMoveStop { target = Var(enemy) }, enemy));
        Assert.True(path.isStopped);
        Assert.False(path.canMove || path.canSearch);
        // This task copies its two distances onto the AIPath; they are checked only after the path
        // restarts.
        Run(new AIPathSettingUpdate { npc = Var(enemy), endReachedDistance = 2f, slowDownDistance = 4f }, enemy);
        Run(new AsterMoveStart { target = Var(enemy) }, enemy);
        Assert.False(path.isStopped);
        Assert.True(path.canMove && path.canSearch);
        Assert.Equal(2f, path.endReachedDistance);
        Assert.Equal(4f, path.slowdownDistance);
    }

    [Fact]
    public void MoveForwardMovesAtItsCappedSpeedPerSecond()
    {
        var npc = new GameObject("npc");
        // Speed is 100, yet after 60 steps z is expected near 1 (within 0.05), so the distance
        // moved per step is capped well below the given speed.
        var move = new MoveForward { target = Var(npc), speed = new SharedFloat { Value = 100 } };
        move.OnStart();
        for (int i = 0; i < 60; i++)
        {
            EngineLoop.Step();
            Assert.Equal(TaskStatus.Running, move.OnUpdate());
        }
        Assert.Equal(1f, npc.transform.position.z, 0.05f);
    }

    /// <summary>
    /// A 10-unit cube tile centred at x, with one waypoint at its centre.
    /// </summary>
    static Tile Room(string name, float x)
    {
        var t = Make<Tile>(name);
        t.Bounds = new Bounds(new Vector3(x, 0, 0), new Vector3(10, 10, 10));
        Make<WayPointData>("wp", t.gameObject).transform.position = new Vector3(x, 0, 0);
        return t;
    }

    [Fact]
    public void WaypointAndTrapTasksPickPointsInRoomsNearThePlayerAndKeepThem()
    {
        Make<GameManager>().enabled = false;
        var psm = Make<PlayerStateManager>(); psm.enabled = false;
        psm.mapChecker = Make<PlayerMapChecker>("player");
        psm.player = psm.mapChecker.gameObject;
        psm.mapChecker.roomNameLable = Make<EasySelect.LocalizeText>();
        var enemy = Make<EnemyBase>("enemy"); enemy.enabled = false;
        enemy.dchara = enemy.gameObject.AddComponent<DungenCharacter>();
        // The enemy at x = 10 stands inside the middle tile.
        enemy.transform.position = new Vector3(10, 0, 0);
        Make<WayPointManager>().enemy = enemy;
        Make<TrapAreaManager>().enemy = enemy;
        // hall (x 0) and room (x 10) are linked by the doorway pair below; far (x 40) has no
        // doorway.
        Tile hall = Room("hall", 0), room = Room("room", 10), far = Room("far", 40);
        var d1 = Make<Doorway>("d", hall.gameObject); var d2 = Make<Doorway>("d", room.gameObject);
        d1.ConnectedDoorway = d2; d2.ConnectedDoorway = d1;
        // The trap object is parented to room and given its components while inactive, then
        // activated, so its startup sees data already assigned.
        var trapGo = new GameObject("trap"); trapGo.SetActive(false);
        trapGo.transform.SetParent(room.transform);
        trapGo.AddComponent<TrapAreaObject>().data = trapGo.AddComponent<TrapCreateData>();
        trapGo.SetActive(true);
        EngineLoop.Step(2);

        // Both pick tasks are repeated ten times, and no pick from either may land in the far
        // tile.
        for (int i = 0; i < 10; i++)
        {
            var near = new GetWayPointPlayerNearAction { movePoint = new SharedGameObject() };
            var any = new GetWayPointAction { movePoint = new SharedGameObject() };
            Assert.Equal(TaskStatus.Success, Run(near, enemy.gameObject));
            Assert.Equal(TaskStatus.Success, Run(any, enemy.gameObject));
            Assert.NotSame(far, near.movePoint.Value.GetComponentInParent<Tile>());
            Assert.NotSame(far, any.movePoint.Value.GetComponentInParent<Tile>());
        }
        // A movePoint that already holds an object is left unchanged by the task.
        var keep = new GetWayPointPlayerNearAction { movePoint = Var(trapGo) };
        Run(keep, enemy.gameObject);
        Assert.Same(trapGo, keep.movePoint.Value);
        var trap = new GetTrapPointAction { movePoint = new SharedGameObject() };
        Assert.Equal(TaskStatus.Success, Run(trap, enemy.gameObject));
        Assert.Same(trapGo, trap.movePoint.Value);

        // With the enemy at x = 10 a range of 1 succeeds; after moving to x = 40 and one step, it
        // fails, and so does the trap lookup.
        var inReach = new RangerRoomCheck { range = 1, dchara = new SharedDungenCharacter { Value = enemy.dchara } };
        Assert.Equal(TaskStatus.Success, Run(inReach, enemy.gameObject));
        enemy.transform.position = new Vector3(40, 0, 0);
        EngineLoop.Step();
        Assert.Equal(TaskStatus.Failure, inReach.OnUpdate());
        Assert.Equal(TaskStatus.Failure, Run(new GetTrapPointAction { movePoint = new SharedGameObject() }, enemy.gameObject));
    }
}
