/*
 * Plays out enemy attacks against a player built by EnemyRig. A chasing enemy whose sensor touches
 * the player runs a damage event that moves the cameras, state and AI away and back. Bread eaten
 * beforehand turns that attack into a down with no damage. A kill trigger waits for a chase before
 * killing, while a trap trigger kills on contact. EnemyRig.Player runs first because it creates
 * the GameManager and PlayerStateManager the assertions reach through Instance.
 */
using Animancer;
using BehaviorDesigner.Runtime;
using SensorToolkit;
using UnityEngine;
using Xunit;
using GS = GameManager.GAME_STATE;

public class Job20_EnemyAttack : EngineTest
{
    /// <summary>
    /// Builds a player with a collider and rigidbody plus the managers the damage event reaches. It
    /// then adds a chasing enemy whose unit-size trigger sensor starts out overlapping the player.
    /// The enemy gets clips one second long, tree data with a run clip and disabled side events.
    /// </summary>
    EnemyDamageEvent Enemy()
    {
        var psm = EnemyRig.Player();
        psm.player.AddComponent<BoxCollider>();
        psm.player.AddComponent<Rigidbody>();
        Make<EasySelect.EasySelectInventoryCore>().dataBase = Make<EasySelect.EasySelectInventoryDataBase>();
        Make<EnemyBreadManager>().breadObject = new GameObject("Bread");
        Make<BurakuraManager>();
        EnemyRig.Off<SportsDayLiveManager>();
        EnemyRig.Off<ProcessCheckManager>();
        var e = Make<EnemyDamageEvent>("Enemy");
        e.eventManager = e.gameObject.AddComponent<EnemyEventManager>();
        e.ai = EnemyRig.Ai(e.gameObject, true);
        e.sensor = Make<TriggerSensor>("Sensor", e.gameObject);
        e.sensor.gameObject.AddComponent<BoxCollider>().size = Vector3.one;
        e.damageCamera = Make<Camera>("DamageCam");
        e.anim = Make<AnimancerComponent>("Model", e.gameObject);
        // Each of the five clips gets a length of 1, so clip-timed phases finish within the step
        // counts used.
        foreach (var c in new[] { e.idleAnim, e.damageAnim, e.downAnim, e.downWaitAnim, e.wakeupAnim })
            c.Clip = new AnimationClip { length = 1 };
        e.settingdata = Make<BTSetDataEnemy>();
        e.settingdata.data = ScriptableObject.CreateInstance<EnemySettingData>();
        e.settingdata.data.run = new AnimationClip();
        e.movieLetterEvent = EnemyRig.Off<EnemyMovieLetterEvent>();
        e.fakeEndrollEvent = EnemyRig.Off<EnemyFakeStaffrollEvent>();
        e.hideEvent = EnemyRig.Off<EnemyHideEvent>();
        e.breadHitEffect = new GameObject("Crumbs");
        return e;
    }

    [Fact]
    public void ChasingEnemyTouchingPlayerAttacksAndHandsControlBack()
    {
        var e = Enemy();
        var psm = PlayerStateManager.Instance;
        // Two steps let the sensor see the player while IsChase is true, which starts the damage
        // event.
        EngineLoop.Step(2);
        Assert.Equal(GS.WAIT, GameManager.Instance.state);
        Assert.True(e.damageCamera.enabled);
        Assert.False(psm.playerCamera.enabled);
        Assert.False(e.ai.enabled);
        Assert.Equal(EnemyEventManager.EVENT_STATE.EVENT, e.eventManager.state);
        // During the event the enemy is moved to y -999999, and EventEnd puts it back at 0.
        Assert.Equal(-999999f, e.transform.localPosition.y);

        // the damage clip's events
        e.AttackStart();
        e.CameraShake();
        // One attack takes life from 100 to 95.
        Assert.Equal(95f, psm.life.lifeNow);
        e.AttackEnd();
        // 30 steps after AttackEnd, the game is back in PLAY with the player camera restored; the
        // AI stays off until EventEnd.
        EngineLoop.Step(30);
        Assert.Equal(GS.PLAY, GameManager.Instance.state);
        Assert.True(psm.playerCamera.enabled);
        Assert.False(e.damageCamera.enabled);
        e.EventEnd();
        Assert.True(e.ai.enabled);
        Assert.Equal(0f, e.transform.localPosition.y);
    }

    [Fact]
    public void BreadInTheEnemysMouthTurnsTheAttackIntoADown()
    {
        var e = Enemy();
        int hits = 0;
        e.onBreadHitEvent.AddListener(() => hits++);
        // Eating bread before the first contact is what turns the attack into a down.
        EnemyBreadManager.Instance.EatBread();
        EngineLoop.Step(2);
        Assert.Equal(1, hits);
        Assert.Equal(EnemyBreadManager.BREAD_STATE.NONE, EnemyBreadManager.Instance.state);
        Assert.Equal(e.downAnim.Clip, e.anim.States.Current.Clip);
        EngineLoop.Step(30);
        Assert.Equal(GS.PLAY, GameManager.Instance.state);
        // Life is still 100, so the down dealt no damage.
        Assert.Equal(100f, PlayerStateManager.Instance.life.lifeNow);
    }

    [Fact]
    public void KillTriggerWaitsForTheChaseAndTrapTriggerKillsOnContact()
    {
        var psm = EnemyRig.Player();
        psm.player.AddComponent<Rigidbody>();
        var body = psm.player.AddComponent<BoxCollider>();
        var kill = Make<EnemyKillTriggerEvent>("Killer");
        kill.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        kill.eventManager = kill.gameObject.AddComponent<EnemyEventManager>();
        // This tree starts with IsChase false, so the first three steps in contact must not kill.
        kill.ai = EnemyRig.Ai(kill.gameObject, false);
        kill.killCamera = Make<Camera>("KillCam");
        kill.anim = Make<AnimancerComponent>("Model", kill.gameObject);
        kill.idleAnim = new AnimationClip();
        kill.killAnim.Clip = new AnimationClip { length = 1 };
        EngineLoop.Step(3);
        Assert.False(kill.killCamera.gameObject.activeSelf);

        kill.ai.SetVariableValue("IsChase", true);
        // Turning the player's collider off for one step and back on makes a fresh trigger contact
        // after IsChase is set, since the player is already inside the trigger.
        body.enabled = false;
        EngineLoop.Step();
        body.enabled = true;
        EngineLoop.Step();
        Assert.True(kill.killCamera.gameObject.activeSelf);
        Assert.False(psm.playerCamera.enabled);
        // 70 steps outlast the one-second kill clip, after which the player is dead.
        EngineLoop.Step(70);
        Assert.True(psm.life.isDead);

        // a trap trigger needs no chase
        EngineLoop.Reset();
        psm = EnemyRig.Player();
        psm.player.AddComponent<Rigidbody>();
        psm.player.AddComponent<BoxCollider>();
        var trap = Make<EnemyTrapTriggerEvent>("Trap");
        trap.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        trap.eventManager = trap.gameObject.AddComponent<EnemyEventManager>();
        trap.killCamera = Make<Camera>("KillCam");
        trap.anim = Make<AnimancerComponent>("Model", trap.gameObject);
        // The trap has no behaviour tree: contact alone triggers it.
        trap.defaultAnim = trap.idleAnim = new AnimationClip();
        trap.killAnim.Clip = new AnimationClip { length = 1 };
        trap.trapVoice = "TrapVoice";
        trap.killAngle = new Vector3(0, 90, 0);
        EngineLoop.Step(70);
        // The model is turned to killAngle, y 90 within three decimals, before the kill plays.
        Assert.Equal(90f, trap.anim.transform.localEulerAngles.y, 3);
        Assert.Contains("TrapVoice", DarkTonic.MasterAudio.MasterAudio.PlayedSounds);
        Assert.True(psm.life.isDead);
    }
}

/// <summary>Scene pieces shared by the enemy jobs (20-25).</summary>
internal static class EnemyRig
{
    /// <summary>
    /// Adds T disabled, either to go or to a new GameObject named after T, so a manager exists
    /// without its per-frame code running.
    /// </summary>
    public static T Off<T>(GameObject go = null) where T : Behaviour
    {
        var c = (go ?? new GameObject(typeof(T).Name)).AddComponent<T>();
        c.enabled = false;
        return c;
    }

    // GameManager in PLAY, the player (controller, camera, life, cursor) and the enemy voices.
    public static PlayerStateManager Player()
    {
        // Each call points persistentDataPath at a new temporary directory, so saves do not carry
        // over between scenes.
        Application.persistentDataPath = System.IO.Directory.CreateTempSubdirectory().FullName;
        Off<GameManager>().state = GS.PLAY;
        new GameObject("Talk").AddComponent<DialogueQuests.NarrativeManager>();
        var psm = Off<PlayerStateManager>();
        psm.player = new GameObject("Player") { tag = "Player" };
        Off<BaseFirstPersonControllerRewired>(psm.player);
        psm.playerCamera = new GameObject("Cam").AddComponent<Camera>();
        psm.life = psm.player.AddComponent<PlayerLife>();
        psm.cursorManager = Off<BRABETROCursorManager>();
        psm.cursorManager.virtualCursor = Off<RewiredVirtualCursor>();
        psm.cursorManager.virtualCursor.cg = psm.cursorManager.gameObject.AddComponent<CanvasGroup>();
        var effects = Off<EffectManager>();
        effects.forwardRendererData = ScriptableObject.CreateInstance<UnityEngine.Rendering.Universal.UniversalRendererData>();
        var voices = Off<EnemyVoiceManager>();
        voices.shape = voices.gameObject.AddComponent<BlendShapeUtil>();
        voices.shape.audio = voices.gameObject.AddComponent<AudioSource>();
        // Every public EnemyVoiceData field is filled with an empty instance by reflection, so
        // none of the voice sets is null when an attack asks for one.
        foreach (var f in typeof(EnemyVoiceManager).GetFields())
            if (f.FieldType == typeof(EnemyVoiceData))
                f.SetValue(voices, ScriptableObject.CreateInstance<EnemyVoiceData>());
        return psm;
    }

    /// <summary>
    /// Gives the object a behaviour tree with IsChase set to chase and IsPlayerRun false, the two
    /// variables the enemy events read.
    /// </summary>
    public static BehaviorTree Ai(GameObject go, bool chase)
    {
        var ai = go.AddComponent<BehaviorTree>();
        ai.SetVariableValue("IsChase", chase);
        ai.SetVariableValue("IsPlayerRun", false);
        return ai;
    }
}
