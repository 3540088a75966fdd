/*
 * Checks the profile browser and the avatar customiser. The browser opens through its bridge,
 * wraps around with prev and next, and spawns the shown profile's face part under the face parent.
 * The customiser picks and tints a hair in edit mode and saves it to a temporary
 * persistentDataPath. The scene is then torn down, and a PLAY-mode manager rebuilds the same hair
 * and colour on an avatar handed to it by a bridge. Spawned parts are identified by Unity's
 * "(Clone)" instance names.
 */
using System.Collections.Generic;
using EasySelect;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job16_Profiles : EngineTest
{
    /// <summary>
    /// Makes a part of the given type whose prefab is named name; Unity names each spawned copy
    /// name + "(Clone)", which the assertions compare against.
    /// </summary>
    static AvatarData Part(AvatarMaker.AVATAR_TYPE type, string name)
    {
        var d = ScriptableObject.CreateInstance<AvatarData>();
        d.avaterType = type;
        d.prefab = PrefabAsset.Create(name);
        return d;
    }

    /// <summary>
    /// Builds an AvatarMaker with an empty avatar setting and two part slots, so FACE parts are
    /// spawned under faceParent and HAIR parts under hairParent, where GetChild(0) finds them.
    /// </summary>
    static AvatarMaker Maker(Transform faceParent, Transform hairParent)
    {
        var m = Make<AvatarMaker>();
        m.layerName = "Avatar";
        m.profileData = ScriptableObject.CreateInstance<ProfileData>();
        m.profileData.avatarSetting = ScriptableObject.CreateInstance<AvatarSettingData>();
        m.profileData.avatarSetting.data = new List<AvatarData>();
        m.settingData = new List<AvatarPartsSettingData>
        {
            new AvatarPartsSettingData { avatarType = AvatarMaker.AVATAR_TYPE.FACE, avatarParent = faceParent },
            new AvatarPartsSettingData { avatarType = AvatarMaker.AVATAR_TYPE.HAIR, avatarParent = hairParent },
        };
        return m;
    }

    [Fact]
    public void BrowsingProfilesWrapsAndBuildsEachAvatar()
    {
        Make<EasySelectLangManagerBase>();
        var face = new GameObject("face").transform;
        var view = Make<ProfileView>();
        view.view = view.gameObject.AddComponent<CanvasGroup>();
        view.nameLabel = Make<Text>(); view.koukandoLabel = Make<Text>(); view.birthdayLabel = Make<Text>();
        view.seizaLabel = Make<Text>(); view.bloodLabel = Make<Text>(); view.bwhLabel = Make<Text>();
        view.clubLabel = Make<Text>(); view.infoLabel = Make<Text>(); view.presentLabel = Make<Text>();
        view.portrait = Make<Image>();
        view.nextButton = Make<Button>(); view.prevButton = Make<Button>();
        view.avatarMaker = Maker(face, new GameObject("hair").transform);
        view.profileList = new List<ProfileData>();
        // Three profiles A, B and C, each with a single face part faceA, faceB or faceC; the
        // birthday field carries the same letter so the label shows which profile is current.
        foreach (var n in new[] { "A", "B", "C" })
        {
            var p = ScriptableObject.CreateInstance<ProfileData>();
            p.birthday = n;
            p.avatarSetting = ScriptableObject.CreateInstance<AvatarSettingData>();
            p.avatarSetting.data = new List<AvatarData> { Part(AvatarMaker.AVATAR_TYPE.FACE, "face" + n) };
            view.profileList.Add(p);
        }
        Make<ProfileViewBridge>().Send();
        // Three steps let the view open and fade fully in.
        EngineLoop.Step(3);
        Assert.Equal(1f, view.view.alpha);

        // Prev from the first profile (index 0) wraps to the last one, C, and its face part is
        // spawned.
        view.prevButton.Press();
        EngineLoop.Step();
        Assert.Equal("C", view.birthdayLabel.text);
        Assert.Equal("faceC(Clone)", face.GetChild(0).name);
        // Two presses with no step between go C to A to B, so the label updates inside the press
        // handler.
        view.nextButton.Press();
        view.nextButton.Press();
        Assert.Equal("B", view.birthdayLabel.text);
    }

    [Fact]
    public void CustomisedLookIsSavedAndRebuiltOnTheNextAvatar()
    {
        // A fresh temporary directory keeps the saved look from reading or overwriting files from
        // other runs.
        Application.persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "job16_" + System.Guid.NewGuid());
        var hairs = new List<AvatarCustomData>();
        for (int i = 0; i < 3; i++)
        {
            var c = ScriptableObject.CreateInstance<AvatarCustomData>();
            c.avatarData = Part(AvatarMaker.AVATAR_TYPE.HAIR, "hair" + i);
            // Every hair prefab carries a renderer with a hair_custom material; the rebuilt hair's
            // _MainColor is checked on it later.
            c.avatarData.prefab.AddComponent<MeshRenderer>().material = new Material((Shader)null) { name = "hair_custom" };
            hairs.Add(c);
        }
        var faces = new List<AvatarCustomData> { ScriptableObject.CreateInstance<AvatarCustomData>() };
        faces[0].avatarData = Part(AvatarMaker.AVATAR_TYPE.FACE_ITEM, "glasses");

        // the maker scene: defaults, pick the previous hair (wraps to the last), tint, save
        var hairParent = new GameObject("hair").transform;
        var mgr = Make<AvatarCustomManager>();
        mgr.hairData = hairs; mgr.faceData = faces;
        mgr.hairText = Make<Text>(); mgr.faceText = Make<Text>();
        mgr.picker = Make<ColorPicker>();
        mgr.avatar = Maker(new GameObject("face").transform, hairParent);
        EngineLoop.Step(2);
        Assert.Equal("HAIR00", mgr.hairText.text);          // default hair 13 is past the list: wraps to 0
        Assert.Equal("hair0(Clone)", hairParent.GetChild(0).name);
        // PrevHair from index 0 wraps to the last hair, index 2.
        mgr.PrevHair();
        mgr.picker.color = Color.red;
        mgr.UpdateHairColor();
        mgr.Save();
        EngineLoop.Step();
        Assert.Equal("HAIR02", mgr.hairText.text);
        Assert.Equal("hair2(Clone)", hairParent.GetChild(0).name);

        // the game scene: the bridge hands its avatar over and loads the look
        Object.Destroy(mgr.gameObject);
        Object.Destroy(mgr.avatar.gameObject);
        EngineLoop.Step();
        hairParent = new GameObject("hair").transform;
        mgr = Make<AvatarCustomManager>();
        mgr.mode = AvatarCustomManager.MODE.PLAY;
        mgr.hairData = hairs; mgr.faceData = faces;
        var maker = Maker(new GameObject("face").transform, hairParent);
        var bridge = new GameObject("bridge");
        // The bridge object is inactive while its avatar is assigned, so its start-up code runs
        // only after activation with avatar already set.
        bridge.SetActive(false);
        bridge.AddComponent<AvatarCustomBridge>().avatar = maker;
        bridge.SetActive(true);
        EngineLoop.Step();
        // The PLAY-mode manager loads the saved hair index 2, spawns hair2 and applies the saved
        // red tint.
        Assert.Equal(2, mgr.currentHairID);
        Assert.Equal("hair2(Clone)", hairParent.GetChild(0).name);
        Assert.Equal(Color.red, hairParent.GetChild(0).GetComponent<MeshRenderer>().materials[0].GetColor("_MainColor"));
    }
}
