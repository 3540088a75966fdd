/*
 * Runs a boss fight to both endings from one scene builder. In the first, the boss hits the player
 * in attack windows until the player dies and respawns. In the second, damage shots wear the boss
 * down until it dies and a clear sequence ends the event. The builder wires the boss, its canvas
 * and effects, an attack event holding the player's life gauge, and a player-death action list.
 */
using Animancer;
using BehaviorDesigner.Runtime;
using DarkTonic.MasterAudio;
using EasySelect;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job26_BossFight : EngineTest
{
    static BossEventManager Scene()
    {
        // PlayerStateManager is disabled, and only its player object (and, in one test, its life)
        // is used.
        var psm = Make<PlayerStateManager>(); psm.enabled = false;
        psm.player = new GameObject("player");
        Make<ScheduleManager>();
        Make<FastTravelView>().enabled = false;
        Make<CameraShakeManager>().camRoot = new GameObject("cam");
        var m = Make<BossEventManager>();
        m.bossBase = Make<BossBase>("boss");
        m.bossObject = m.bossBase.gameObject;
        m.bossBase.bt = m.bt = m.bossObject.AddComponent<BehaviorTree>();
        m.bossBase.cc = m.bossObject.AddComponent<CharacterController>();
        m.bossBase.anim = m.bossObject.AddComponent<AnimancerComponent>();
        m.bossBase.initClip = new AnimationClip();
        m.bossInitPos = new GameObject("init").transform; m.bossInitPos.position = new Vector3(0, 0, 20);
        m.respownPoint = new GameObject("respawn").transform; m.respownPoint.position = new Vector3(3, 0, -9);
        m.bossCanvas = Make<CanvasGroup>(); m.lifeGazeRoot = Make<CanvasGroup>(); m.lifeGazeBoss = Make<Image>();
        m.bossDeadBodyMat = new Material((Shader)null);
        m.bossPT = Make<ParticleSystem>();
        var e = m.enemyAttackEvent = Make<EnemyAttackAnimEvent>();
        e.lifeGazePlayer = Make<Image>();
        e.eventTrigger = Make<SelectorIInventoryItemUseObject>(); e.eventTrigger.enabled = false;
        // The damage GUI object is inactive while its canvas and material are assigned, and is
        // activated afterwards.
        var gui = new GameObject("dmg"); gui.SetActive(false);
        e.dmgGUI = gui.AddComponent<BossDamageGUI>();
        e.dmgGUI.bgImg = gui.AddComponent<CanvasGroup>();
        e.dmgGUI.dmgMaterial = new Material((Shader)null);
        gui.SetActive(true);
        m.playerDeadEvent = Make<AIActionManager>();
        m.playerDeadEvent.actionDataSet = Make<AIActionDataSet>();
        var wait = Make<ActionWait>(); wait.timeSec = 1;
        var step = Make<ActionUnityEvent>();
        step.exec.AddListener(m.BossEventEnd);
        // After the player dies, the set waits 1 and then calls BossEventEnd.
        m.playerDeadEvent.actionDataSet.actionData.AddRange(new AIAction[] { wait, step });
        EngineLoop.Step();
        return m;
    }

    [Fact]
    public void BossHitsThePlayerUntilDeadAndThePlayerWakesAtTheRespawnPoint()
    {
        var m = Scene();
        var e = m.enemyAttackEvent;
        m.bossObject.transform.position = new Vector3(9, 0, 9);
        m.BossEventStart();
        EngineLoop.Step(70);
        Assert.Equal(BossEventManager.EVENT_STATE.EVENT, m.state);
        // Starting the event moves the boss from (9,0,9) to the init point at z 20, shows its
        // canvas and locks fast travel.
        Assert.Equal(new Vector3(0, 0, 20), m.bossObject.transform.position);
        Assert.Equal(1f, m.bossCanvas.alpha);
        Assert.True(m.bt.enabled);
        Assert.False(FastTravelView.Instance.isEnabled);

        e.OnDamage();                       // outside an attack window: no hit
        Assert.Equal(100f, e.lifeNow);
        int hits = 0;
        // Each round opens an attack window, calls OnDamage twice and closes it. The cap of five
        // rounds ends the loop if death never comes, and after every round the gauge fill must
        // equal lifeNow divided by 100.
        while (m.state == BossEventManager.EVENT_STATE.EVENT && hits < 5)
        {
            e.AttackStart(); e.OnDamage(); e.OnDamage(); e.AttackEnd();
            hits++;
            Assert.Equal(e.lifeNow / 100f, e.lifeGazePlayer.fillAmount);
        }
        // The player must die in the third or fourth window.
        Assert.InRange(hits, 3, 4);
        Assert.False(e.eventTrigger.isEnabled);
        Assert.Equal(BossEventManager.EVENT_STATE.PLAYER_DEAD, m.state);
        EngineLoop.Step(15);
        Assert.Equal(1f, e.dmgGUI.dmgMaterial.GetFloat("_FullGlowDissolveFade"));
        Assert.Equal(new Vector3(), PlayerStateManager.Instance.player.transform.position);
        EngineLoop.Step(60);
        // Fifteen steps after death the player has not moved. Sixty more put it at the respawn
        // point (3,0,-9), with the boss tree stopped.
        Assert.Equal(new Vector3(3, 0, -9), PlayerStateManager.Instance.player.transform.position);
        Assert.False(m.bt.enabled);
        Assert.True(FastTravelView.Instance.isEnabled);
    }

    static TakeDamageObject Shot(Vector3 at)
    {
        var d = Make<TakeDamageObject>("shot");
        d.transform.position = at;
        // Each shot deals 6 damage and sets itself up through autoInit.
        d.dmgValue = 6; d.autoInit = true;
        d.hitEffect = PrefabAsset.Create("hitFx");
        return d;
    }

    [Fact]
    public void ShotsWearTheBossDownAndItsDeathWinsTheFight()
    {
        var m = Scene();
        var psm = PlayerStateManager.Instance;
        psm.life = psm.player.AddComponent<PlayerLife>();
        psm.player.AddComponent<BoxCollider>();
        var win = new GameObject("win"); win.SetActive(false);
        var g = win.AddComponent<BossGekihaGUI>();
        g.bgImg = win.AddComponent<CanvasGroup>(); g.text = Make<CanvasGroup>();
        win.SetActive(true);
        var dr = m.bossObject.AddComponent<DamageReceiveObject>(); dr.life = 10;
        m.bossObject.AddComponent<BoxCollider>();
        int hurt = 0;
        dr.onDamageEvent.AddListener(() => hurt++);
        dr.onDeadEvent.AddListener(m.bossBase.OnDead);
        dr.onDeadEvent.AddListener(m.BossDeadEventStart);
        dr.onDeadEvent.AddListener(g.ShowGUI);
        m.BossEventStart();
        EngineLoop.Step();

        var a = Shot(m.bossObject.transform.position);
        Shot(psm.player.transform.position);
        EngineLoop.Step(2);
        Assert.Equal(1, hurt);
        // One shot lands on each side: the boss goes from 10 to 4 and the player from 100 to 94.
        // The shot at the boss is destroyed after its hit.
        Assert.Equal(4f, dr.life);
        Assert.Equal(94f, psm.life.lifeNow);
        Assert.True(a == null);

        Shot(m.bossObject.transform.position);
        EngineLoop.Step(2);
        // A second shot takes the boss from 4 below zero. The dead boss moves to layer 2, its tree
        // stops, and the event enters BOSS_DEAD.
        Assert.Equal(2, m.bossObject.layer);
        Assert.False(m.bt.enabled);
        Assert.Equal(BossEventManager.EVENT_STATE.BOSS_DEAD, m.state);
        EngineLoop.Step(60 * 2);
        Assert.Equal(1f, g.text.alpha);
        Assert.Contains("BossWin", MasterAudio.PlayedSounds);
        EngineLoop.Step(60 * 4);
        Assert.Equal(0f, g.bgImg.alpha);

        // BossClearEnd followed by 360 steps finishes the clear: the boss is hidden, its body
        // material fades to alpha 0, and fast travel is unlocked.
        m.BossClearEnd();
        EngineLoop.Step(60 * 6);
        Assert.Equal(BossEventManager.EVENT_STATE.CLEAR, m.state);
        Assert.False(m.bossObject.activeSelf);
        Assert.Equal(0f, m.bossDeadBodyMat.color.a);
        Assert.True(FastTravelView.Instance.isEnabled);
    }
}
