/*
 * Tests two machines. The change machine, once its selector completes an interaction, shows the
 * note, drops one coin into the tray after 150 steps and turns its selector back on. It stays IDLE
 * while a coin still lies in the tray. Picking the coin up adds 2 to CoinManager and lets the next
 * interaction start MONEY_IN. The vending machine's Buy places a random item at the slot,
 * unparented and non-kinematic, moving at forcePower along z, and plays its clip.
 */
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using EasySelect;
using UnityEngine;
using Xunit;

public class Job32_Coins : EngineTest
{
    [Fact]
    public void ChangeMachineDropsOneCoinAtATimeAndPickingItUpAddsTwo()
    {
        var coins = Make<CoinManager>();
        var coin = PrefabAsset.Create("coin").AddComponent<CoinObject>();
        coin.seName = "CoinSE";
        var m = Make<ChangeMachine>();
        m.selector = m.gameObject.AddComponent<SelectorExecuteObject>();
        // The selector's completion event is wired to MoneyIn here in the test.
        m.selector.onInteractComplateEvent.AddListener(m.MoneyIn);
        m.satu = new GameObject("note");
        m.coinPrefab = coin.gameObject;
        m.coinExitPoint00 = new GameObject("exit");
        m.moneyInSE = "InSE"; m.coinExitSE = "OutSE";
        EngineLoop.Step();

        // Starting an interaction disables the selector and shows the note at once.
        m.selector.InteractStart();
        Assert.False(m.selector.isEnabled);
        Assert.True(m.satu.activeSelf);
        // After 150 steps a coin lies under the exit point, the note is hidden, the selector is
        // back on, and the two sounds have played in order.
        EngineLoop.Step(150);
        var got = m.coinExitPoint00.GetComponentInChildren<CoinObject>();
        Assert.NotNull(got);
        Assert.False(m.satu.activeSelf);
        Assert.True(m.selector.isEnabled);
        Assert.Equal(new[] { "InSE", "OutSE" }, MasterAudio.PlayedSounds);

        m.selector.InteractStart();           // the coin still lies in the tray
        Assert.Equal(ChangeMachine.STATE.IDLE, m.state);

        // One step after GetCoin, the coin value is 2 and the tray is empty.
        got.GetCoin();
        EngineLoop.Step();
        Assert.Equal(2, coins.value);
        Assert.Null(m.coinExitPoint00.GetComponentInChildren<CoinObject>());
        m.selector.InteractStart();
        Assert.Equal(ChangeMachine.STATE.MONEY_IN, m.state);
    }

    [Fact]
    public void VendingMachinePushesARandomItemOutOfTheSlot()
    {
        var v = Make<VendingMachineObject>();
        // The can is kinematic in the prefab; Buy is expected to clear that.
        var can = PrefabAsset.Create("can"); can.AddComponent<Rigidbody>().isKinematic = true;
        v.randomItems = new List<GameObject> { can };
        v.forcePower = 3;
        v.se = v.gameObject.AddComponent<AudioSource>(); v.se.clip = new AudioClip();
        v.exitPoint = new GameObject("slot");
        v.exitPoint.transform.position = new Vector3(1, 2, 3);
        v.Buy();
        var rb = Object.FindObjectOfType<Rigidbody>();
        Assert.Equal(new Vector3(1, 2, 3), rb.transform.position);
        Assert.Null(rb.transform.parent);
        Assert.False(rb.isKinematic);
        // A velocity of (0, 0, 3) matches forcePower 3 along z from an unrotated exit point.
        Assert.Equal(new Vector3(0, 0, 3), rb.velocity);
        Assert.True(v.se.isPlaying);
    }
}
