/*
 * Covers NPC talk and a photo pose. TalkStart plus PlayNPCAnim move a virtual camera to the NPC's
 * camera point, swap audio listeners, hide the HUD and apply the theme colour. They also move the
 * talk trigger to y 9999, stop blinking, set the line's blend shape and play its clip. TalkEnd
 * restores the camera, face, blinking and idle clip. The trigger comes back only some 30 steps
 * later. In the photo test the subject poses only while the player is inside its sensor and the
 * selected inventory slot holds item 36.
 */
using System.Collections.Generic;
using Animancer;
using CrazyMinnow.SALSA;
using DialogueQuests;
using EasySelect;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job33_NpcTalk : EngineTest
{
    [Fact]
    public void TalkMovesTheCameraPlaysLineFaceAndPoseThenRestoresAll()
    {
        Make<EasySelectLangManagerBase>();
        var vc = Make<VirtualCamera>();
        vc.virtualCamera = Make<Camera>(); vc.mainCam = Make<Camera>();
        vc.mainListener = vc.mainCam.gameObject.AddComponent<AudioListener>();
        vc.virtuallistener = vc.virtualCamera.gameObject.AddComponent<AudioListener>();
        var hud = Make<CanvasGroup>(); vc.canvasList.Add(hud);
        var theme = Make<ThemeColorManager>(); theme.imgs = new List<Image> { Make<Image>() };

        AnimationClip idle = new AnimationClip(), wave = new AnimationClip();
        var body = Make<AnimancerComponent>("npc");
        var spl = body.gameObject.AddComponent<SimpleAnimancerPlay>();
        spl.anim = body; spl.baseClip = idle;
        var npc = body.gameObject.AddComponent<NPCTalkAnimSetting>();
        // GetTalkComponent is called before skinUtil, cameraPoint and talkTriggers are assigned.
        npc.GetTalkComponent();
        npc.skinUtil = Make<BlendShapeUtil>("face", body.gameObject);
        var skin = npc.skinUtil.skin = npc.skinUtil.gameObject.AddComponent<SkinnedMeshRenderer>();
        // "smile" is blend shape 0 and "angry" is 1, so the test reads weight index 1.
        skin.sharedMesh = new Mesh { blendShapeNames = { "smile", "angry" } };
        var eyes = npc.skinUtil.eyes = npc.skinUtil.gameObject.AddComponent<Eyes>();
        npc.cameraPoint = new GameObject("shot").transform; npc.cameraPoint.position = new Vector3(0, 2, 3);
        var trigger = Make<SelectorObject>("talk", body.gameObject); trigger.transform.localPosition = Vector3.up;
        npc.talkTriggers = new[] { trigger };
        npc.useThemeColor = true; npc.themeColor = Color.red;

        var line = Make<NPCTalkAnimEventSender>();
        line.npcAnim = npc; line.clip = wave; line.messageKey = "SYSTEM/Quit";
        line.message = line.gameObject.AddComponent<DialogueMessage>();
        line.shapeData = ScriptableObject.CreateInstance<BlendShapeDataList>();
        line.shapeData.data = new List<BlendShapeData> { new BlendShapeData { shapeName = "angry", value = 80 } };
        // After the first step the idle clip is the default and is playing, and the message shows
        // "Quit" from the key "SYSTEM/Quit".
        EngineLoop.Step();
        Assert.Equal(idle, npc.defaultAnim);
        Assert.True(body.IsPlayingClip(idle));
        Assert.Equal("Quit", line.message.text);

        npc.TalkStart();
        line.PlayNPCAnim();
        EngineLoop.Step(20);
        Assert.Equal(new Vector3(0, 2, 3), vc.virtualCamera.transform.position);
        Assert.True(vc.virtualCamera.enabled && vc.virtuallistener.enabled && !vc.mainListener.enabled);
        Assert.Equal(0f, hud.alpha);
        Assert.Equal(Color.red, theme.imgs[0].color);
        // The trigger is moved far up to y 9999 while the talk runs.
        Assert.Equal(9999f, trigger.transform.localPosition.y);
        Assert.False(eyes.blinkEnabled);
        // The angry shape is at 80, as set in the line's shape data.
        Assert.Equal(80f, skin.GetBlendShapeWeight(1));
        Assert.Equal(wave, body.States.Current.Clip);
        Assert.False(body.IsPlayingClip(idle));

        // Twenty steps after TalkEnd the camera, HUD, face, blinking and clip are restored, but
        // the trigger is still at 9999.
        npc.TalkEnd();
        EngineLoop.Step(20);
        Assert.True(vc.mainCam.enabled && vc.mainListener.enabled && !vc.virtualCamera.enabled);
        Assert.Equal(1f, hud.alpha);
        Assert.Equal(0f, skin.GetBlendShapeWeight(1));
        Assert.True(eyes.blinkEnabled);
        Assert.Equal(idle, body.States.Current.Clip);
        Assert.Equal(9999f, trigger.transform.localPosition.y);
        // Thirty more steps and the trigger is back at its local position of one unit up.
        EngineLoop.Step(30);
        Assert.Equal(Vector3.up, trigger.transform.localPosition);
    }

    [Fact]
    public void PhotoSubjectPosesWhileThePlayerInRangeHoldsTheCamera()
    {
        var inv = Make<EasySelectInventoryCore>();
        inv.dataBase = inv.gameObject.AddComponent<EasySelectInventoryDataBase>();
        var cam = ScriptableObject.CreateInstance<EasySelectInventoryData>();
        // Item 36 serves as the camera item in this test.
        cam.itemID = 36; cam.selectorData = ScriptableObject.CreateInstance<SelectorObjectData>();
        inv.dataBase.dataList = new List<EasySelectInventoryData> { cam };
        AnimationClip idle = new AnimationClip(), pose = new AnimationClip();
        var s = Make<PhotoSubjectBase>();
        s.anim = s.gameObject.AddComponent<SimpleAnimancerPlay>();
        s.anim.anim = s.gameObject.AddComponent<AnimancerComponent>();
        s.anim.baseClip = s.defaultClip = idle; s.poseClip = pose; s.isEnalbed = true;
        s.photoSensor = s.gameObject.AddComponent<BoxCollider>();
        // A kinematic player box at z = 10 starts outside the subject's sensor at the origin.
        var player = Make<BoxCollider>("player"); player.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        player.transform.position = new Vector3(0, 0, 10);
        EngineLoop.Step();

        player.transform.position = Vector3.zero;
        // Inside the sensor but without the item, the subject keeps the idle clip.
        EngineLoop.Step(2);
        Assert.Equal(idle, s.anim.anim.States.Current.Clip);
        // Putting item 36 into slot 0, the slot selected at that point, starts the pose.
        inv.itemList[0] = new EasySelectInventoryItemValue { itemID = 36, value = 1 };
        EngineLoop.Step(2);
        Assert.True(s.onPoseAnim);
        Assert.Equal(pose, s.anim.anim.States.Current.Clip);
        // Selecting empty slot 1 returns the subject to idle.
        inv.selectSlot = 1;
        EngineLoop.Step(2);
        Assert.Equal(idle, s.anim.anim.States.Current.Clip);
        Assert.False(s.onPoseAnim);
        player.transform.position = new Vector3(0, 0, 10);   // leaves without posing
        EngineLoop.Step(2);
        // Reselecting slot 0 after the player has left does not start the pose again.
        inv.selectSlot = 0;
        EngineLoop.Step(2);
        Assert.False(s.onPoseAnim);
    }
}
