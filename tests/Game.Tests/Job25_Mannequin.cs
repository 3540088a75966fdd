/*
 * Walks through the mannequin's reaction to seeing the player. A ray sensor finds the player 5
 * ahead on z, the tree pauses and discover plays. The mannequin then runs up, attacks, waits, and
 * goes back to idle wandering.
 */
using Animancer;
using Pathfinding;
using SensorToolkit;
using UnityEngine;
using Xunit;
using S = MokeiPlayerSensorEvent.STATE;

public class Job25_Mannequin : EngineTest
{
    [Fact]
    public void MannequinThatSeesThePlayerRunsUpAttacksWaitsAndWandersOn()
    {
        var psm = EnemyRig.Player();
        psm.player.transform.position = new Vector3(0, 0, 5);
        psm.player.AddComponent<BoxCollider>();
        var mokei = Make<ZintaimokeiAI>();
        mokei.speedRun = 5;
        var see = mokei.gameObject.AddComponent<MokeiPlayerSensorEvent>();
        see.mokei = mokei;
        see.ai = mokei.bt = EnemyRig.Ai(mokei.gameObject, false);
        see.eventManager = mokei.gameObject.AddComponent<EnemyEventManager>();
        see.aipath = mokei.gameObject.AddComponent<AIPath>();
        see.aipath.destination = new Vector3(0, 0, 20);
        see.anim = Make<AnimancerComponent>("Model", mokei.gameObject);
        foreach (var c in new[] { see.discoverAnim, see.attackAnim, see.waitAnim })
            c.Clip = new AnimationClip { length = 1 };
        see.waitSec = 1;
        see.sensor = Make<RaySensor>("Eyes", mokei.gameObject);
        see.sensor.Length = 10;
        // With ~0 every layer obstructs, so the ray stops at the first collider it hits, which is
        // the player's box.
        see.sensor.ObstructedByLayers = ~0;

        EngineLoop.Step(2);
        Assert.Same(psm.player, see.ai.GetVariable("Player").GetValue());
        Assert.Equal(S.MOVE, see.state);
        Assert.False(see.ai.enabled);
        Assert.Same(see.discoverAnim.Clip, see.anim.States.Current.Clip);
        EngineLoop.Step(70);
        Assert.Equal(S.ATTACK, see.state);
        // The mannequin stops at the player's z of 5, not at the path destination of z 20.
        Assert.Equal(5f, mokei.transform.position.z, 0);
        Assert.False(see.aipath.enabled);
        EngineLoop.Step(60);
        Assert.Equal(S.WAIT, see.state);
        EngineLoop.Step(70);
        // With each clip and waitSec at 1, these steps take the state through ATTACK, WAIT and
        // IDLE, and the tree and path come back on.
        Assert.Equal(S.IDLE, see.state);
        Assert.True(see.ai.enabled);
        Assert.True(see.aipath.enabled);
        Assert.Equal(EnemyEventManager.EVENT_STATE.NONE, see.eventManager.state);
    }
}
