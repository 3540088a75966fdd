/*
 * Follows traps from setting to release. An enemy plays a set clip and places a trap prefab at a
 * trap point. The player springs it, and pop-up windows hold the game in TRAP until each one is
 * closed or the spawn is cancelled. Further cases cover a terminal window that types and closes, a
 * timed UI crash on the language manager, and a trap that supplies its own trigger collider.
 */
using Animancer;
using BehaviorDesigner.Runtime;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job24_Traps : EngineTest
{
    [Fact]
    public void EnemySetsAPopUpTrapThatThePlayerSpringsAndClosesWindowByWindow()
    {
        var psm = EnemyRig.Player();
        psm.player.AddComponent<Rigidbody>();
        psm.player.AddComponent<BoxCollider>();
        var enemy = new GameObject("Enemy");
        var setter = enemy.AddComponent<EnemyTrapSetEvent>();
        setter.ai = EnemyRig.Ai(enemy, false);
        setter.eventManager = enemy.AddComponent<EnemyEventManager>();
        setter.anim = Make<AnimancerComponent>("Model", enemy);
        setter.settingdata = Make<BTSetDataEnemy>();
        setter.settingdata.data = ScriptableObject.CreateInstance<EnemySettingData>();
        setter.settingdata.data.walk = new AnimationClip();

        // The trap prefab has a trigger collider, and its execEvent calls
        // TrapBurakuraBridge.Execute, which ties springing it to the pop-up manager built by
        // PopUps.
        var trap = PrefabAsset.Create("Alarm").AddComponent<EnemyTrapObject>();
        trap.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        trap.execEvent.AddListener(Make<TrapBurakuraBridge>().Execute);
        var point = new GameObject("TrapPoint");
        point.transform.position = new Vector3(5, 0, 0);
        // The point stays inactive while its data is wired, so its components only start once data
        // and trapData are in place.
        point.SetActive(false);
        var data = point.AddComponent<TrapCreateData>();
        data.trapRoot = point.transform;
        data.trapData = ScriptableObject.CreateInstance<TrapData>();
        data.trapData.trapPrefab = trap;
        data.trapData.trapCreateAnim = new AnimationClip { length = 1 };
        point.AddComponent<TrapAreaObject>().data = data;
        point.SetActive(true);

        var pop = PopUps();
        EngineLoop.Step();

        // Calling OnUpdate directly with the enemy and the point starts the set: the tree pauses
        // and the create clip plays.
        new CreateTrapAction { npc = new SharedGameObject { Value = enemy }, movePoint = new SharedGameObject { Value = point } }.OnUpdate();
        Assert.False(setter.ai.enabled);
        Assert.Same(data.trapData.trapCreateAnim, setter.anim.States.Current.Clip);
        // The create clip has length 1, so after seventy steps the trap sits under the point and
        // the tree runs again.
        EngineLoop.Step(70);
        Assert.True(data.isSet);
        Assert.Equal(point.transform, data.trapObject.transform.parent);
        Assert.True(setter.ai.enabled);

        // Standing on the point springs the trap. This clears isSet and enters TRAP with the three
        // windows PopUps asked for.
        psm.player.transform.position = point.transform.position;
        EngineLoop.Step(40);
        Assert.False(data.isSet);
        Assert.Equal(GameManager.GAME_STATE.TRAP, GameManager.Instance.state);
        var windows = pop.burakuraRoot.GetComponentsInChildren<BurakuraWindow>();
        Assert.Equal(3, windows.Length);
        // Windows close one at a time, and the state stays TRAP until the last one is gone.
        foreach (var w in windows)
        {
            Assert.Equal(GameManager.GAME_STATE.TRAP, GameManager.Instance.state);
            w.closeButton.Press();
            EngineLoop.Step();
        }
        Assert.Equal(GameManager.GAME_STATE.PLAY, GameManager.Instance.state);
        Assert.Empty(pop.burakuraRoot.GetComponentsInChildren<BurakuraWindow>());
    }

    [Fact]
    public void TerminalWindowTypesItsErrorAndClosesAndUiCrashWearsOff()
    {
        var go = new GameObject("Terminal");
        // The object stays inactive until its text fields are wired.
        go.SetActive(false);
        var term = go.AddComponent<TarminalTrapWindow>();
        term.errorMessageText = Make<Text>("Error", go);
        term.typeWriter = Make<UITextTypeWriter>("Body", go);
        term.typeWriter.bodyLabel = term.typeWriter.gameObject.AddComponent<Text>();
        term.typeWriter.bodyLabel.text = "format c:";
        int done = 0;
        term.onComplateEvent.AddListener(() => done++);
        go.SetActive(true);
        term.ShowWindow();
        EngineLoop.Step(30);
        Assert.Equal("format c:", term.typeWriter.bodyLabel.text);
        Assert.False(term.errorMessageText.gameObject.activeSelf);
        // After thirty steps the body still reads its full text and the error line is hidden.
        // Sixty more steps show the error, and eighty more fire the completion listener once and
        // shrink the window to zero scale.
        EngineLoop.Step(60);
        Assert.True(term.errorMessageText.gameObject.activeSelf);
        EngineLoop.Step(80);
        Assert.Equal(1, done);
        Assert.Equal(Vector3.zero, go.transform.localScale);

        var lang = Make<EasySelect.EasySelectLangManagerBase>();
        // With crashTimeSettingSec at 1, the mode is BUG after thirty steps and back to NOMAL
        // after forty more.
        Make<UICrashManager>().crashTimeSettingSec = 1;
        Make<TrapUICrashBridge>().Execute();
        EngineLoop.Step(30);
        Assert.Equal(EasySelect.EasySelectLangManagerBase.MODE.BUG, lang.mode);
        EngineLoop.Step(40);
        Assert.Equal(EasySelect.EasySelectLangManagerBase.MODE.NOMAL, lang.mode);
    }

    static BurakuraManager PopUps()
    {
        var pop = Make<BurakuraManager>();
        // Each spawn makes three windows, and each copy of the prefab carries its own close
        // button.
        pop.createValue = 3;
        pop.burakuraRoot = new GameObject("Screen").transform;
        var window = PrefabAsset.Create("Window").AddComponent<BurakuraWindow>();
        window.burakuraWindow = window.gameObject;
        window.closeButton = window.gameObject.AddComponent<Button>();
        pop.burakuraPrefab = window.gameObject;
        return pop;
    }

    [Fact]
    public void PopUpTrapSprungAgainWhileSpawningIsIgnoredAndCancelHandsBackPlay()
    {
        EnemyRig.Player();
        var pop = PopUps();
        pop.CreateBurakura();
        // The second spawn, 15 steps into the first, is ignored, so three windows remain instead
        // of six.
        EngineLoop.Step(15);
        pop.CreateBurakura();
        EngineLoop.Step(60);
        Assert.Equal(3, pop.burakuraRoot.GetComponentsInChildren<BurakuraWindow>().Length);
        Assert.Equal(BurakuraManager.BURAKURA_STATE.WAIT, pop.state);
        pop.CanselEvent(); // what an enemy attack does on contact
        EngineLoop.Step();
        Assert.Empty(pop.burakuraRoot.GetComponentsInChildren<BurakuraWindow>());
        Assert.Equal(GameManager.GAME_STATE.PLAY, GameManager.Instance.state);
    }

    [Fact]
    public void TrapWithoutItsOwnColliderStillSpringsOnThePlayer()
    {
        var psm = EnemyRig.Player();
        psm.player.AddComponent<BoxCollider>();
        var trap = Make<EnemyTrapObject>("Alarm");
        int fired = 0;
        trap.execEvent.AddListener(() => fired++);
        EngineLoop.Step(3);
        // The trap had no collider when made, so a trigger collider must exist after three steps,
        // and the trap fires once on the player at the same origin position.
        Assert.True(trap.GetComponent<Collider>().isTrigger);
        Assert.Equal(1, fired);
    }
}
