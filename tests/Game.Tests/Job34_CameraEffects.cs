/*
 * Covers camera effects. A TWEEN camera action moves the virtual camera from the main camera to
 * its point, swapping listeners and hiding the HUD. It fires the virtual-camera event once. A
 * RESET action tweens back to the main camera's position, restores the main camera and the HUD,
 * and the reset event has then fired twice. The second test runs a camera shake, a glitch renderer
 * feature and a dissolve together, and checks that the shake returns to zero and the dissolve ends
 * at endVal. It also checks that the dissolve's completion fires once and that GlitchEnd turns the
 * feature off.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using Xunit;

public class Job34_CameraEffects : EngineTest
{
    [Fact]
    public void CutSceneCameraTweensToItsPointAndBackToTheMainCamera()
    {
        var vc = Make<VirtualCamera>();
        vc.virtualCamera = Make<Camera>(); vc.mainCam = Make<Camera>();
        // The main camera's position is where the reset tween is expected to end.
        vc.mainCam.transform.position = new Vector3(0, 1.6f, 0);
        vc.mainListener = vc.mainCam.gameObject.AddComponent<AudioListener>();
        vc.virtuallistener = vc.virtualCamera.gameObject.AddComponent<AudioListener>();
        var hud = Make<CanvasGroup>(); vc.canvasList.Add(hud);
        int on = 0, off = 0;
        vc.virtualCameraEvent.AddListener(() => on++); vc.resetCameraEvent.AddListener(() => off++);
        var cut = Make<ActionVirtualCamera>();
        // The tween starts from the main camera and switches to the virtual listener.
        cut.type = ActionVirtualCamera.ACTION_TYPE.TWEEN; cut.startMainCamera = true; cut.virtualListenerMode = true;
        cut.cameraPoint = new GameObject("shot").transform; cut.cameraPoint.position = new Vector3(4, 3, 2);
        var back = Make<ActionVirtualCamera>();
        back.type = ActionVirtualCamera.ACTION_TYPE.RESET; back.isTweenReset = true;
        EngineLoop.Step();

        cut.Exec(null);
        EngineLoop.Step(30);
        Assert.True(vc.virtualCamera.enabled && !vc.mainCam.enabled && vc.virtuallistener.enabled);
        Assert.Equal(0f, hud.alpha);
        // Thirty steps in, the camera is part way along, x between 1 and 3.9 on the way to 4.
        Assert.InRange(vc.virtualCamera.transform.position.x, 1f, 3.9f);
        EngineLoop.Step(40);
        Assert.Equal(new Vector3(4, 3, 2), vc.virtualCamera.transform.position);
        Assert.Equal(1, on);

        back.Exec(null);
        EngineLoop.Step(30);
        // Thirty steps into the reset the virtual camera is still on and in virtual mode.
        Assert.True(vc.virtualCamera.enabled && vc.onVirtualCameraMode);
        EngineLoop.Step(40);
        Assert.Equal(new Vector3(0, 1.6f, 0), vc.virtualCamera.transform.position);
        Assert.True(vc.mainCam.enabled && vc.mainListener.enabled && !vc.virtualCamera.enabled);
        Assert.Equal(1f, hud.alpha);
        // resetCameraEvent has fired twice by the end, against one firing of virtualCameraEvent.
        Assert.Equal(2, off);
    }

    [Fact]
    public void ShakeGlitchAndDissolveRunAndSettle()
    {
        var shake = Make<CameraShakeManager>(); shake.camRoot = new GameObject("camRoot");
        var fx = Make<EffectManager>();
        fx.forwardRendererData = ScriptableObject.CreateInstance<UniversalRendererData>();
        // The glitch is a renderer feature named "GlitchEffect" in the renderer data's feature
        // list.
        var glitch = ScriptableObject.CreateInstance<ScriptableRendererFeature>(); glitch.name = "GlitchEffect";
        fx.forwardRendererData.rendererFeatures.Add(glitch);
        var body = Make<MeshRenderer>("body");
        body.materials = new[] { new Material((Shader)null), new Material((Shader)null) };
        var mc = body.gameObject.AddComponent<MaterialChanger>(); mc.changeMaterial = new Material((Shader)null);
        var dis = body.gameObject.AddComponent<DissolveAnimationEffect>();
        dis.matChanger = mc; int done = 0; dis.complateEvent.AddListener(() => done++);
        EngineLoop.Step();
        // After the first step the second material already holds the dissolve's startVal.
        Assert.Equal((Vector4)dis.startVal, body.materials[1].GetVector("_DissolveOffest"));

        shake.Shake();
        Make<BrainCrashEvent>().GlitchStart();
        dis.ShowEffectMaterial();
        EngineLoop.Step(20);
        Assert.NotEqual(Vector3.zero, shake.camRoot.transform.localPosition);
        Assert.True(glitch.isActive);
        // A second shake while the first one runs; 110 steps later the root is back at zero.
        shake.Shake();
        EngineLoop.Step(110);
        Assert.Equal(Vector3.zero, shake.camRoot.transform.localPosition);
        // Once done, the first material holds endVal and the completion event has fired once.
        Assert.Equal((Vector4)dis.endVal, body.materials[0].GetVector("_DissolveOffest"));
        Assert.Equal(1, done);
        fx.GlitchEnd();
        Assert.False(glitch.isActive);
    }
}
