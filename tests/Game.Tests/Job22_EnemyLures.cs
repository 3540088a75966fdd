/*
 * Checks the ways an enemy is drawn aside from its route. A shared builder registers an enemy at x
 * 3 with a behaviour tree and an event manager, stored in the ai and events fields. Each test adds
 * one reaction (a sensing lure, a touched detection item or an NPC look) and checks tree variables
 * and event state.
 */
using Animancer;
using BehaviorDesigner.Runtime;
using UnityEngine;
using Xunit;

public class Job22_EnemyLures : EngineTest
{
    BehaviorTree ai;
    EnemyEventManager events;

    /// <summary>
    /// The enemy is registered with GameManager through its EnemyBase, and the ai and events fields
    /// are set as a side effect.
    /// </summary>
    GameObject Enemy()
    {
        EnemyRig.Player();
        var enemy = new GameObject("Enemy");
        enemy.transform.position = new Vector3(3, 0, 0);
        enemy.AddComponent<BoxCollider>();
        ai = EnemyRig.Ai(enemy, false);
        events = enemy.AddComponent<EnemyEventManager>();
        GameManager.Instance.AddEnemy(EnemyRig.Off<EnemyBase>(enemy));
        return enemy;
    }

    [Fact]
    public void ThrownLureThatSensesTheEnemyCallsItToTheSpot()
    {
        var enemy = Enemy();
        var sense = enemy.AddComponent<EnemyDetectionSensorEvent>();
        sense.ai = ai;
        sense.eventManager = events;
        var lure = Make<DetectionEnemyCallObject>("Can");
        lure.sensor = lure.gameObject.AddComponent<SensorToolkit.RangeSensor>();
        // A range of 5 around the lure at the origin covers the enemy standing at x 3.
        lure.sensor.SensorRange = 5;
        lure.lookAnimClip = new AnimationClip();
        lure.execAction.AddListener(lure.OnExec);
        EngineLoop.Step();
        lure.TimerSet();
        // After TimerSet, sixty steps leave DetectionPoint unset. Seventy more set it to the lure
        // at the origin and set AnimLook to the lure's clip.
        EngineLoop.Step(60);
        Assert.Null(ai.GetVariable("DetectionPoint"));
        EngineLoop.Step(70);
        var point = (GameObject)ai.GetVariable("DetectionPoint").GetValue();
        Assert.Equal(Vector3.zero, point.transform.position);
        Assert.Same(lure.lookAnimClip, ai.GetVariable("AnimLook").GetValue());

        // the tree's own send reaches the enemy the same way
        var spot = new GameObject("Spot");
        // Calling OnUpdate directly runs the tree's send action without running a tree.
        new SendDetectionAction { tetectionTarget = new SharedGameObject { Value = spot } }.OnUpdate();
        Assert.Same(spot, ai.GetVariable("DetectionPoint").GetValue());
    }

    [Fact]
    public void EnemyStoppedByADetectionObjectLooksAtItThenGoesOn()
    {
        var enemy = Enemy();
        var touch = enemy.AddComponent<EnemyDetectionTriggerEvent>();
        // A Rigidbody on one side is needed for Unity to raise trigger contacts between the enemy
        // and the item's trigger collider.
        touch.gameObject.AddComponent<Rigidbody>();
        touch.ai = ai;
        touch.eventManager = events;
        touch.anim = Make<AnimancerComponent>("Model", enemy);
        var item = Make<DetectionObject>("Sweets");
        item.clip = new AnimationClip();
        item.eventTimeSec = 1;
        item.detectionObjectCollider = item.gameObject.AddComponent<BoxCollider>();
        item.detectionObjectCollider.isTrigger = true;
        EngineLoop.Step(2);
        item.SetItem();
        item.transform.position = enemy.transform.position;
        EngineLoop.Step(2);
        Assert.False(ai.enabled);
        Assert.Same(item.clip, touch.anim.States.Current.Clip);
        EngineLoop.Step(60);
        Assert.True(ai.enabled);
        Assert.Equal(EnemyEventManager.EVENT_STATE.NONE, events.state);
        // Unity's overloaded equality reports a destroyed object as null, so this confirms the
        // item was removed once the look ended.
        Assert.True(item == null);
    }

    [Fact]
    public void NpcWhoseReactionWasPlayedOrThatIsGoneIsNotPlayed()
    {
        var npc = Make<DetectionNPCObject>("Npc");
        Assert.True(npc.IsExec());
        npc.RemoveEvent(); // what EnemyNPCLookEvent calls once the reaction started
        Assert.False(npc.IsExec());

        var look = Enemy().AddComponent<EnemyNPCLookEvent>();
        look.eventManager = events;
        look.sensor = Make<SensorToolkit.RangeSensor>("Eyes");
        look.sensor.SensorUpdateMode = SensorToolkit.RangeSensor.UpdateMode.Manual;
        // In Manual mode the sensor does not refresh itself, so this hand-added entry stays listed
        // after the NPC is destroyed. ExecAction must then leave the event state at NONE.
        look.sensor.DetectedObjects.Add(npc.gameObject);
        Object.Destroy(npc.gameObject);
        EngineLoop.Step();
        look.ExecAction();
        Assert.Equal(EnemyEventManager.EVENT_STATE.NONE, events.state);
    }
}
