/*
 * Covers the last boss. A shared helper places a player with a collider, life and a camera. The
 * tests check battle start, the fan weapon that is carried and thrown, turning toward the player,
 * and a homing missile built from mesh vertices.
 */
using BehaviorDesigner.Runtime;
using UnityEngine;
using Xunit;

public class Job27_LastBoss : EngineTest
{
    static PlayerStateManager Player(Vector3 at)
    {
        var psm = Make<PlayerStateManager>(); psm.enabled = false;
        psm.player = new GameObject("player");
        psm.player.transform.position = at;
        // The player's box is 1 by 2 by 1, and the hits in these tests land on it and lower
        // PlayerLife.
        psm.player.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        psm.life = psm.player.AddComponent<PlayerLife>();
        psm.playerCamera = Make<Camera>("cam", psm.player);
        psm.playerCamera.transform.localPosition = new Vector3(0, 0.5f, 0);
        return psm;
    }

    [Fact]
    public void BattleStartsAndTheBossCarriesItsFanAndThrowsItAtThePlayer()
    {
        var psm = Player(new Vector3(0, 1, 6));
        Make<ScheduleManager>();
        Make<FastTravelView>().enabled = false;
        var ev = Make<MakinaBossEventManager>();
        ev.battleWall = new GameObject("wall"); ev.battleWall.SetActive(false);
        var ai = Make<MakinaBossAI>("makina");
        ai.bt = ai.gameObject.AddComponent<BehaviorTree>(); ai.bt.enabled = false;
        ai.runAnim = new AnimationClip(); ai.runPickAnim = new AnimationClip();
        ai.AttackEventShot = new GameObject("shot"); ai.AttackEventNino = new GameObject("nino");
        var fan = PrefabAsset.Create("fan");
        var w = fan.AddComponent<WeaponSenpukiObject>();
        w.frontObject = new GameObject("front"); w.frontObject.transform.SetParent(fan.transform);
        w.rotObject = new GameObject("blade"); w.rotObject.transform.SetParent(fan.transform);
        w.rot = w.rotObject.AddComponent<RotateObject>(); w.rot.rot = new Vector3(0, 0, 360);
        w.dmgObject = w.rotObject.AddComponent<TakeDamageObject>(); w.dmgObject.dmgValue = 25;
        // The fan prefab itself is given as customDeleteObject, and the test later expects the
        // thrown fan instance to be gone after its hit.
        w.dmgObject.useCustomDeleteObject = true; w.dmgObject.customDeleteObject = fan;
        w.dmgObject.hitEffect = PrefabAsset.Create("hitFx");
        w.se = fan.AddComponent<AudioSource>(); w.se.clip = new AudioClip();
        var rush = Make<TargetRush>();
        rush.enemy = ai.gameObject;
        rush.itemSetPoint = Make<Transform>("hand", ai.gameObject);
        // The fan is created and carried at this hand point, which sits 1 up and 0.5 forward of
        // the boss.
        rush.itemSetPoint.localPosition = new Vector3(0, 1, 0.5f);
        rush.createSenpuki = Make<CreateSenpukiObject>();
        rush.createSenpuki.senpukiObjectPrefab = fan;
        int drops = 0;
        rush.dropEvent.AddListener(() => drops++);
        EngineLoop.Step();

        // onEnabled is set to true first, so the check after BattleStart shows that the start
        // turns the schedule off.
        ScheduleManager.Instance.onEnabled = true;
        ev.BattleStart();
        ai.AIStart();
        Assert.True(ev.battleWall.activeSelf);
        Assert.False(ScheduleManager.Instance.onEnabled);
        Assert.False(FastTravelView.Instance.isEnabled);
        Assert.True(ai.bt.enabled);
        Assert.Same(ai.AttackEventShot, ai.bt.GetVariable("AttackEvent").GetValue());

        // Calling the rush steps in this order creates the fan at the hand, spins the blade with
        // its sound, and sets AnimRun to the carrying run clip.
        rush.SetTarget();
        rush.CreateSenpuki();
        rush.PickupItem();
        rush.RotateStart();
        rush.MoveTarget();
        var made = rush.createSenpuki.createObject;
        Assert.Same(rush.itemSetPoint, made.transform.parent);
        Assert.True(rush.createSenpuki.weaponSenpuki.se.isPlaying);
        Assert.Same(ai.runPickAnim, ai.bt.GetVariable("AnimRun").GetValue());
        // After 310 steps the drop event has fired once and the blade has turned away from zero.
        EngineLoop.Step(60 * 5 + 10);
        Assert.Equal(1, drops);
        Assert.NotEqual(0f, rush.createSenpuki.weaponSenpuki.rotObject.transform.eulerAngles.z);

        rush.ThrowObject();                 // the throw animation's event
        Assert.Equal(TargetRush.STATE.IDLE, rush.state);
        Assert.Same(ai.runAnim, ai.bt.GetVariable("AnimRun").GetValue());
        EngineLoop.Step(60);
        // The fan deals 25 damage, so 100 - 25 = 75.
        Assert.Equal(75f, psm.life.lifeNow);
        Assert.True(made == null);
    }

    [Fact]
    public void TheBossTurnsTowardThePlayerAtRotSpeed()
    {
        Player(new Vector3(6, 0, 0));
        var ai = Make<MakinaBossAI>("makina");
        ai.bt = ai.gameObject.AddComponent<BehaviorTree>(); ai.bt.enabled = false;
        EngineLoop.Step();
        ai.LookPlayerStart();
        EngineLoop.Step();
        // The player is at x 6, due east. Facing it means a yaw of 90, since yaw 0 faces +z. One
        // step turns the boss between 1 and 30 degrees, and 120 more bring it within a degree of
        // 90.
        Assert.InRange(ai.transform.eulerAngles.y, 1f, 30f);
        EngineLoop.Step(120);
        Assert.InRange(ai.transform.eulerAngles.y, 89f, 91f);
    }

    [Fact]
    public void VertexPiecesGatherThenFlyAsAHomingMissileIntoThePlayer()
    {
        var psm = Player(new Vector3(8, 0, 0));
        var v = Make<VertexCreateObject>();
        v.transform.position = new Vector3(0, 3, 0);
        // The mesh has four vertices, and two of them are both Vector3.up.
        v.targetMesh = new Mesh { vertices = new[] { Vector3.up, Vector3.left, Vector3.up, Vector3.right } };
        v.trailObject = PrefabAsset.Create("trail"); v.chageEffect = PrefabAsset.Create("charge");
        v.hitEffect = PrefabAsset.Create("hit");
        v.makeItems.Add(PrefabAsset.Create("desk"));
        EngineLoop.Step();

        v.MakeObject();
        var root = GameObject.Find("HomingMissleRoot");
        // The root must hold five children right after MakeObject.
        Assert.Equal(5, root.transform.childCount);
        EngineLoop.Step(60 * 2);
        // After 120 steps the desk copy has gathered at the creator's position (0,3,0).
        Assert.Equal(new Vector3(0, 3, 0), root.transform.Find("desk(Clone)").position);

        v.Shot();
        Assert.Null(root.transform.parent);
        Assert.Equal(VertexCreateObject.STATE.IDLE, v.state);
        EngineLoop.Step(30);
        // Thirty steps after Shot, the root is in flight between the creator at (0,3,0) and the
        // player at (8,0,0), with x from 1 to 7 and y from 1 to 3.
        Assert.InRange(root.transform.position.x, 1f, 7f);
        Assert.InRange(root.transform.position.y, 1f, 3f);
        EngineLoop.Step(60);
        // The missile deals 20 damage (100 to 80), and both the root and the target object are
        // destroyed.
        Assert.Equal(80f, psm.life.lifeNow);
        Assert.True(root == null);
        Assert.Null(GameObject.Find("HomingMissleTarget"));
    }
}
