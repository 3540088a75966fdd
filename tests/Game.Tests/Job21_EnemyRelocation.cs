/*
 * Moves an enemy that has lost track of the player by warping or hiding it. The builder makes a
 * room of size 10 around the origin, a player rig inside it, and an enemy at x 100 whose encounter
 * checker passes its choice to a weighted selector. The builder fills the room, enemy, events and
 * anim fields, and each test reads them back, so the builder must run first. The tests step the
 * engine and check the out-of-touch timer, a warp through the room's warp area, and a hide in its
 * locker that ends when the player walks up.
 */
using Animancer;
using DunGen;
using UnityEngine;
using Xunit;
using ES = EnemyEventManager.EVENT_STATE;

public class Job21_EnemyRelocation : EngineTest
{
    GameObject enemy;
    EnemyEventManager events;
    Animancer.AnimancerComponent anim;
    Tile room;

    // The enemy, out of touch for checkTime 1 s, picks the move given weight; the player stands in Room.
    T Enemy<T>(int warp, int hide, System.Action<Tile> roomSetup) where T : EnemyEventBase
    {
        // Size 10 centered on the origin reaches 5 units each way, so the enemy at x 100 starts
        // well outside the room.
        room = Make<Tile>("Room");
        room.Bounds = new Bounds(Vector3.zero, Vector3.one * 10);
        var psm = EnemyRig.Player();
        psm.player.AddComponent<Rigidbody>();
        psm.player.AddComponent<BoxCollider>();
        psm.mapChecker = psm.player.AddComponent<PlayerMapChecker>();
        psm.mapChecker.roomNameLable = psm.player.AddComponent<EasySelect.LocalizeText>();
        psm.mapChecker.roomNameLable.label = psm.player.AddComponent<UnityEngine.UI.Text>();
        // This runs before the enemy is built, so a test can parent its warp or hide area to the
        // room first.
        roomSetup(room);
        enemy = new GameObject("Enemy");
        enemy.transform.position = new Vector3(100, 0, 0);
        events = enemy.AddComponent<EnemyEventManager>();
        anim = Make<AnimancerComponent>("Model", enemy);
        var ai = EnemyRig.Ai(enemy, false);
        var check = enemy.AddComponent<EnemyEncounterChecker>();
        var select = enemy.AddComponent<EnemyEncountEventSelector>();
        select.warpWiget = warp;
        select.hideWiget = hide;
        // The room warp weight is zero in every case, and the caller's warp and hide weights set
        // the rest.
        select.roomwarpWiget = 0;
        select.warpEvent = EnemyRig.Off<EnemyWarpEvent>(enemy);
        select.hideEvent = EnemyRig.Off<EnemyHideEvent>(enemy);
        select.roomwarpEvent = EnemyRig.Off<EnemyRoomWarpEvent>(enemy);
        check.checkTime = 1;
        check.eventSelector = select;
        var e = enemy.GetComponent<T>();
        e.enabled = true;
        // This sets fields by name on both the checker and the chosen event. GetField returns null
        // for a name the type does not declare, and the null-conditional skips it, so each object
        // gets only the fields it has.
        foreach (var o in new object[] { check, e })
        {
            foreach (var (f, v) in new (string, object)[] { ("eventManager", events), ("ai", ai), ("encounter", check),
                ("dchara", enemy.AddComponent<DungenCharacter>()), ("warpTarget", enemy.transform), ("hideTarget", enemy.transform) })
                o.GetType().GetField(f)?.SetValue(o, v);
        }
        return e;
    }

    [Fact]
    public void TimeOutOfTouchOutlastsAMoveButNotAChase()
    {
        var check = Enemy<EnemyWarpEvent>(0, 0, r => { }).encounter;
        EngineLoop.Step(40);
        Assert.True(check.CheckNotEncountTime());
        check.ResetCounter();                   // a warp or hide was made
        Assert.True(check.CheckNotEncountTime());
        // Setting IsChase on the tree and stepping once turns the out-of-touch check false.
        check.ai.SetVariableValue("IsChase", true);
        EngineLoop.Step();
        Assert.False(check.CheckNotEncountTime());
    }

    [Fact]
    public void EnemyOutOfTouchWarpsThroughTheWarpPointInThePlayersRoom()
    {
        WarpAreaObject warp = null;
        Enemy<EnemyWarpEvent>(100, 0, r => warp = Make<WarpAreaObject>("Warp", r.gameObject));
        var ai = enemy.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>();
        Make<WarpAreaManager>();
        warp.warpPoint = warp.transform;
        warp.moveAnim = warp.moveComplateAnim = new AnimationClip();
        warp.warpEndPoint = new GameObject("End").transform;
        warp.warpEndPoint.position = new Vector3(3, 0, 0);

        EngineLoop.Step(30);
        // Thirty steps fall short of the one-second check, so the enemy has not moved yet.
        Assert.Equal(100f, enemy.transform.position.x);
        EngineLoop.Step(40);
        Assert.Equal(WarpAreaObject.WARP_STATE.WARP, warp.state);
        Assert.False(ai.enabled);
        Assert.Equal(ES.EVENT, events.state);
        EngineLoop.Step(70);
        // The enemy ends at the warp end point's x of 3, compared to three decimal places.
        Assert.Equal(3f, enemy.transform.position.x, 3);
        Assert.True(ai.enabled);
        Assert.Equal(ES.NONE, events.state);
        Assert.Equal(WarpAreaObject.WARP_STATE.NONE, warp.state);   // the hole is ready for the next warp
    }

    [Fact]
    public void EnemyHidesInThePlayersRoomAndSpringsOutWhenThePlayerComesNear()
    {
        HideAreaObject area = null;
        var hideEvent = Enemy<EnemyHideEvent>(0, 100, r => area = Make<HideAreaObject>("Locker", r.gameObject));
        // The model object is the visible body, which the hide event turns off while hidden and
        // back on when the enemy springs out.
        hideEvent.hideModel = anim.gameObject;
        EnemyRig.Off<ScheduleManager>().SetSchedule(ScriptableObject.CreateInstance<ScheduleData>());
        var em = Make<EnemyManager>();
        em.hideEvent = hideEvent;
        em.enemyChecker = hideEvent.dchara;
        Make<HideAreaManager>();
        area.hidePoint = area.transform;
        area.hideModel = true;
        area.sensor = Make<SensorToolkit.TriggerSensor>("Reach", area.gameObject);
        area.sensor.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        area.transform.position = new Vector3(4, 0, 0);
        area.hideClip.Clip = new AnimationClip();
        area.showClip.Clip = new AnimationClip { length = 1 };

        EngineLoop.Step(70);
        Assert.Equal(HideAreaObject.HIDE_STATE.WAIT, area.state);
        Assert.Equal(4f, enemy.transform.position.x);
        Assert.False(anim.gameObject.activeSelf);
        Assert.Equal(ES.EVENT, events.state);

        // Moving the player onto the locker at x 4 sets off its reach sensor, and two steps later
        // the area is showing.
        PlayerStateManager.Instance.player.transform.position = new Vector3(4, 0, 0);
        EngineLoop.Step(2);
        Assert.Equal(HideAreaObject.HIDE_STATE.SHOW, area.state);
        Assert.True(anim.gameObject.activeSelf);
        // The show clip has length 1, so seventy more steps let it finish and return control to
        // the behaviour tree.
        EngineLoop.Step(70);
        Assert.Equal(HideAreaObject.HIDE_STATE.NONE, area.state);
        Assert.Equal(ES.NONE, events.state);
        Assert.True(enemy.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().enabled);
    }
}
