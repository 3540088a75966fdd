/*
 * Exercises the boss-summon event from start to finish. A summoner with one spawn point per
 * requested count creates bosses from a prefab that is wired up in code. The tests call
 * ShowEffect, Summon, HideEffect and SummonInit in that order, then step the engine loop so the
 * bosses dissolve in and explode. Child, NinomiyaPrefab, Actions and Summoner supply every
 * reference those calls read. The first test checks that the shot action fires per explosion and
 * the end action fires once, after both bosses are dead. The second test checks that a boss still
 * explodes when no shot action is assigned.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using RayFire;
using UnityEngine;
using Xunit;

public class Job28_SummonBoss : EngineTest
{
    /// <summary>
    /// Creates a named object under parent's transform; the prefab's body, trigger, rayfire and
    /// effect points are all built this way.
    /// </summary>
    static GameObject Child(string name, GameObject parent)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    static GameObject NinomiyaPrefab()
    {
        var p = PrefabAsset.Create("ninomiya");
        var ai = p.AddComponent<NinomiyaBossAI>();
        // The behaviour tree starts disabled; the first test asserts it is still off after the
        // dissolve and only on after SummonInit.
        ai.bt = p.AddComponent<BehaviorTree>(); ai.bt.enabled = false;
        ai.matChanger = p.AddComponent<MaterialChanger>();
        // With autoLoad off, the body renderer is registered by hand in data, which is where the
        // test later reads the dissolve vector from (data[0].renderData).
        ai.matChanger.autoLoad = false;
        ai.matChanger.changeMaterial = new Material((Shader)null);
        var body = Child("body", p).AddComponent<MeshRenderer>();
        body.materials = new[] { new Material((Shader)null) };
        ai.matChanger.data.Add(new DefaultMeshData { renderData = body, materialData = body.materials });
        var trigger = Child("dmg", p);
        // The damage trigger object starts inactive; the test calls ShowDmgTrigger before moving
        // the player onto the second boss.
        trigger.SetActive(false);
        ai.dmgTrigger = trigger.AddComponent<BoxCollider>();
        ai.dmgTrigger.isTrigger = true;
        ai.rayfire = Child("rayfire", p).AddComponent<RayFireExploadObject>();
        // The RayfireRigid child and the RayfireBomb on the rayfire object are what the test
        // inspects after an explosion: demolished, explodeCount and damageValue.
        Child("pieces", ai.rayfire.gameObject).AddComponent<RayfireRigid>();
        ai.rayfire.gameObject.AddComponent<RayfireBomb>();
        ai.rayfire.collisionRoot = Child("col", p);
        // After an explosion the test expects exactly one child under exploadPoint.
        ai.exploadEffect = PrefabAsset.Create("boom");
        ai.exploadPoint = Child("boomPoint", p);
        return p;
    }

    /// <summary>
    /// Wraps exec in a single ActionUnityEvent step inside a fresh data set, so a test can count
    /// how often the event runs that action.
    /// </summary>
    static AIActionManager Actions(System.Action exec)
    {
        var m = Make<AIActionManager>();
        m.actionDataSet = Make<AIActionDataSet>();
        var step = Make<UnityEngine.ActionUnityEvent>(); step.exec.AddListener(() => exec());
        m.actionDataSet.actionData.Add(step);
        return m;
    }

    static NinomiyaSyokanEvent Summoner(GameObject player, int count)
    {
        // The player starts at z = -50, away from every spawn point, so only the later explicit
        // move brings it into contact.
        player.transform.position = new Vector3(0, 0, -50);
        player.AddComponent<CharacterController>();
        var psm = Make<PlayerStateManager>(); psm.enabled = false; psm.player = player;
        var ev = Make<NinomiyaSyokanEvent>();
        ev.createValue = count;
        // Each point is built inactive and activated only after its component and effect child
        // exist, so the component's Unity startup sees effectObject already set.
        for (int i = 0; i < count; i++)
        {
            var go = new GameObject("pt"); go.SetActive(false);
            // Points sit at x = i * 10; with count 2 the second point is at (10, 0, 0), which the
            // test expects as the second boss's position.
            go.transform.position = new Vector3(i * 10, 0, 0);
            var pt = go.AddComponent<NinomiyaSyokanCreatePoint>();
            pt.effectObject = Child("fx", go);
            go.SetActive(true);
            ev.createPointList.Add(pt);
        }
        ev.ninomiyaPrefab = NinomiyaPrefab();
        ev.effectSummon = PrefabAsset.Create("summonFx");
        return ev;
    }

    [Fact]
    public void SummonsDissolveInAndTheWaveEndsWhenBothHaveExploded()
    {
        var player = new GameObject("player");
        var ev = Summoner(player, 2);
        int shots = 0, ended = 0;
        ev.shotAction = Actions(() => shots++);
        ev.endAction = Actions(() => ended++);
        // One step lets the components start before any event call.
        EngineLoop.Step();

        ev.ShowEffect();
        Assert.True(ev.createPointList[1].effectObject.activeSelf);
        // Two Summon calls give two bosses in point order, so aiList[1] is the one at x = 10.
        ev.Summon();
        ev.Summon();
        ev.HideEffect();
        Assert.Equal(2, ev.aiList.Count);
        var a = ev.aiList[0]; var b = ev.aiList[1];
        Assert.Equal(new Vector3(10, 0, 0), b.transform.position);
        // 125 steps (60 * 2 + 5); by then the first boss's dissolve offset reads (0, 1, 0, 0) and
        // its tree is still disabled.
        EngineLoop.Step(60 * 2 + 5);
        var body = a.matChanger.data[0].renderData;
        Assert.Equal(new Vector4(0, 1, 0, 0), body.materials[0].GetVector("_DissolveOffest"));
        Assert.False(a.bt.enabled);

        ev.SummonInit();
        Assert.True(a.bt.enabled && b.bt.enabled);
        // Only the first boss gets the bomb timer; after 305 steps it has exploded once and the
        // shot action has run once, but the end action has not, because the second boss is alive.
        a.BomeTimerStart();
        EngineLoop.Step(60 * 5 + 5);
        Assert.True(a.isDead);
        var bomb = a.rayfire.GetComponent<RayfireBomb>();
        Assert.Equal(1, bomb.explodeCount);
        Assert.Equal(100f, bomb.damageValue);
        Assert.True(a.rayfire.GetComponentInChildren<RayfireRigid>().demolished);
        Assert.Equal(1, a.exploadPoint.transform.childCount);
        Assert.Equal(1, shots);
        Assert.Equal(0, ended);

        // The second boss dies by contact instead: its trigger is shown and the player placed on
        // it, and three steps are enough for the death, the end action and the state back to NONE.
        b.ShowDmgTrigger();
        player.transform.position = b.transform.position;
        EngineLoop.Step(3);
        Assert.True(b.isDead);
        Assert.Equal(1, ended);
        Assert.Equal(NinomiyaSyokanEvent.STATE.NONE, ev.currentState);
        EngineLoop.Step(61);
        // Unity's == treats destroyed objects as null, so this checks both bosses were destroyed
        // within the 61 extra steps.
        Assert.True(a == null && b == null);
    }

    [Fact]
    public void SummonWithoutAShotActionStillExplodes()
    {
        // shotAction is never assigned here; only endAction is set.
        var ev = Summoner(new GameObject("player"), 1);
        ev.endAction = Actions(() => { });
        EngineLoop.Step();
        ev.Summon();
        ev.SummonInit();
        var a = ev.aiList[0];
        a.BomeTimerStart();
        EngineLoop.Step(60 * 5 + 5);
        Assert.True(a.isDead);
    }
}
