/*
 * Checks that the mission bridge fills the text root with one label per data entry whose ID
 * matches. Changing the ID replaces the labels, publishing LocalizeTextUpdate retranslates them in
 * place, and the RESET bridge type clears them all.
 */
using System.Collections.Generic;
using System.Linq;
using EasySelect;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job17_Missions : EngineTest
{
    static MissionData Data(int id, string key)
    {
        var d = ScriptableObject.CreateInstance<MissionData>();
        d.missionDataID = id;
        d.missionTextKey = key;
        return d;
    }

    [Fact]
    public void BridgeShowsTheMissionsLinesReplacesThemAndRetranslates()
    {
        Make<EasySelectLangManagerBase>();
        var prefab = PrefabAsset.Create("label");
        var proto = prefab.AddComponent<MissionLabel>();
        proto.label = prefab.AddComponent<Text>();
        var mm = Make<MissionManager>();
        mm.textRoot = new GameObject("root").transform;
        mm.labelPrefab = proto;
        // ID 1 appears twice, so mission 1 shows two lines in list order, Start then Skip, while
        // mission 2 shows only Skip.
        mm.dataList = new List<MissionData> { Data(1, "SYSTEM/Start"), Data(2, "SYSTEM/Skip"), Data(1, "SYSTEM/Skip") };
        var bridge = Make<MissionManagerBridge>();
        bridge.missionID = 1;
        EngineLoop.Step();

        bridge.ShowMission();
        EngineLoop.Step();
        // Reads every label's text under the root in hierarchy order.
        string[] Lines() => mm.textRoot.GetComponentsInChildren<MissionLabel>().Select(x => x.label.text).ToArray();
        Assert.Equal(new[] { "Start", "Skip" }, Lines());

        bridge.missionID = 2;
        bridge.ShowMission();
        EngineLoop.Step();
        Assert.Equal(new[] { "Skip" }, Lines());

        I2.Loc.LocalizationManager.CurrentLanguage = "Japanese";
        MessageBroker.Default.Publish(new LocalizeTextUpdate());
        // The assertion runs with no step after publishing, so the labels retranslate as soon as
        // the message arrives.
        Assert.Equal(new[] { "スキップ" }, Lines());

        bridge.bridgeType = MissionManagerBridge.TYPE.RESET;
        bridge.ShowMission();
        EngineLoop.Step();
        // The RESET type removes every label instead of showing a mission.
        Assert.Empty(Lines());
    }
}
