/*
 * Item<T> makes usable inventory data whose prefab carries a use component of type T and a sound
 * name, and Effect makes a two-second item effect with its icon gauge. The first test uses a
 * stamina item and a speed item through Rewired presses and checks the sound, the controller
 * fields, the gauges, the item being used up and both effects ending. The second test fires the
 * launcher's one rocket into a wall and checks the hit, the explosion, the reload and the new
 * rocket.
 */
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using EasySelect;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job12_UseItems : EngineTest
{
    static EasySelectInventoryData Item<T>(int id, string se) where T : UseItemBase
    {
        var d = ScriptableObject.CreateInstance<EasySelectInventoryData>();
        d.itemID = id; d.maxValue = 1; d.isUseItem = true;
        d.selectorData = ScriptableObject.CreateInstance<SelectorObjectData>();
        d.prefab = PrefabAsset.Create("Item" + id);
        d.prefab.AddComponent<Rigidbody>();
        d.prefab.AddComponent<SelectorInventoryItemObject>();
        d.prefab.AddComponent<T>().seName = se;
        return d;
    }

    static ItemEffectData Effect(out IconGazeGUI gauge)
    {
        gauge = Make<IconGazeGUI>();
        gauge.iconView = gauge.gameObject.AddComponent<CanvasGroup>();
        gauge.iconGaze = gauge.gameObject.AddComponent<Image>();
        var e = Make<ItemEffectData>();
        // Two seconds of effect: 60 steps in, the gauge fill reads about 0.5.
        e.effectTimeSec = 2;
        return e;
    }

    [Fact]
    public void UsingStaminaAndSpeedItemsRunsTheirTimedEffectsWithGauges()
    {
        var psm = Make<PlayerStateManager>(); psm.enabled = false;
        psm.player = new GameObject("Player");
        var fpc = psm.player.AddComponent<BaseFirstPersonControllerRewired>(); fpc.enabled = false;
        // Init runs here by hand because the state manager is disabled.
        psm.Init();
        var fx = Make<ItemEffectManager>();
        fx.staminaInfinityMode = Effect(out fx.staminaInfinityGaze);
        fx.speedUpMode = Effect(out fx.speedUpModeGaze);

        var inv = Make<EasySelectInventoryCore>();
        inv.dataBase = inv.gameObject.AddComponent<EasySelectInventoryDataBase>();
        inv.dataBase.dataList = new List<EasySelectInventoryData> { Item<UseItemStaminaInfinity>(1, "drink"), Item<UseItemSpeedUp>(2, "dash") };
        var input = inv.gameObject.AddComponent<EasySelectInventoryInpuRewired>();
        input.inventory = inv;
        var pm = inv.prefabManager = inv.gameObject.AddComponent<EasySelectInventoryPrefabManager>();
        pm.inventory = inv; pm.input = input; pm.itemRoot = new GameObject("Hand").transform;
        EngineLoop.Step();
        // The two items fill slots 0 and 1, and slot 0 is used first.
        inv.AddItem(1); inv.AddItem(2);

        VirtualInput.Press("UseItem");
        EngineLoop.Step(60);
        Assert.Contains("drink", MasterAudio.PlayedSounds);
        Assert.True(fpc.staminaInfinite);
        Assert.Equal(1f, fx.staminaInfinityGaze.iconView.alpha);
        Assert.Equal(0.5f, fx.staminaInfinityGaze.iconGaze.fillAmount, 1);
        // The single stamina item is used up and the held copy is destroyed.
        Assert.Equal(0, inv.GetItemValue(1));
        Assert.True(pm.currentItem == null);

        VirtualInput.Press("NextSlot");
        EngineLoop.Step();
        VirtualInput.Press("UseItem");
        EngineLoop.Step(70);
        // 130 steps after the stamina item, its effect is over; the speed item raises forwardSpeed
        // from 5 to 7.5.
        Assert.Equal(7.5f, fpc.forwardSpeed);
        Assert.Contains("dash", MasterAudio.PlayedSounds);
        Assert.False(fpc.staminaInfinite);
        Assert.Equal(0f, fx.staminaInfinityGaze.iconView.alpha);

        // 62 more steps end the speed effect: speed returns to 5 and the gauge hides.
        EngineLoop.Step(62);
        Assert.Equal(5f, fpc.forwardSpeed);
        Assert.Equal(0f, fx.speedUpModeGaze.iconView.alpha);
    }

    [Fact]
    public void TheLauncherFiresOneRocketThatHitsThenReloadsBeforeTheNextShot()
    {
        var use = Make<UseItemRPG>("Launcher");
        var rpg = use.rpg = use.gameObject.AddComponent<ItemRPG>();
        rpg.shotPoint = new GameObject("Muzzle").transform;
        rpg.shotPoint.SetParent(rpg.transform);
        rpg.itemData = ScriptableObject.CreateInstance<EasySelectInventoryData>();
        // The rocket moves at speed 10, has a trigger sphere and a kinematic body, and spawns Boom
        // when it hits.
        var b = rpg.bullet = PrefabAsset.Create("Rocket").AddComponent<ItemRPGBullet>();
        b.speed = 10; b.effect = PrefabAsset.Create("Boom");
        b.trailRoot = new GameObject("Trail"); b.trailRoot.transform.SetParent(b.transform);
        b.gameObject.AddComponent<SphereCollider>().isTrigger = true;
        b.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        var wall = Make<ItemRPGBulletHitReciver>("Wall");
        // A wall at x 3 counts each hit through takeDamageEvent.
        wall.transform.position = new Vector3(3, 0, 0);
        wall.gameObject.AddComponent<BoxCollider>();
        int hits = 0;
        wall.takeDamageEvent.AddListener(() => hits++);
        EngineLoop.Step();

        // The loaded rocket is kept before firing so the test can check it is destroyed.
        var rocket = rpg.currentBullet;
        use.Use();
        // Firing empties the launcher and turns on the rocket's trail.
        Assert.Equal(ItemRPG.STATE.EMPTY, rpg.currentState);
        Assert.True(rocket.GetComponent<ItemRPGBullet>().trailRoot.activeSelf);
        // Within 30 steps there is exactly one hit, the rocket is gone and a Boom clone exists.
        EngineLoop.Step(30);
        Assert.Equal(1, hits);
        Assert.True(rocket == null);
        Assert.NotNull(GameObject.Find("Boom(Clone)"));

        // Use on an empty launcher starts RELOAD, and a second Use leaves it reloading.
        use.Use();
        use.Use();
        Assert.Equal(ItemRPG.STATE.RELOAD, rpg.currentState);
        // After 130 steps the launcher is READY with a new rocket parented under the muzzle.
        EngineLoop.Step(130);
        Assert.Equal(ItemRPG.STATE.READY, rpg.currentState);
        Assert.Same(rpg.shotPoint, rpg.currentBullet.transform.parent);
    }
}
