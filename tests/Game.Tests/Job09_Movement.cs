/*
 * Drives the first-person controller from BuildGame with virtual Rewired axes and buttons. It
 * checks that running switches the move animation, that running drains stamina into a recover mode
 * that drops the player to walking speed with a red gauge, that mouse look turns and pitch is
 * clamped, and that CursorVisible releases the cursor lock.
 */
using Animancer;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job09_Movement : EngineTest
{
    [Fact]
    public void RunningMovesDrainsStaminaIntoRecoverModeAndLookTurnsThePlayer()
    {
        var gm = Job05_GameState.BuildGame();
        // The controller is found above the player camera in the hierarchy, and the GUI and
        // animancer both read it.
        var ctrl = gm.plyaerCamera.GetComponentInParent<BaseFirstPersonControllerRewired>();
        var gui = Make<StaminaGUI>();
        gui.controller = ctrl;
        gui.gaze.Add(Make<Image>());
        var moveAnim = Make<PlayerMoveAnimancer>();
        moveAnim.controller = ctrl;
        moveAnim.anim = Make<AnimancerComponent>();
        moveAnim.idleAnim = new AnimationClip();
        moveAnim.walkAnim = new AnimationClip();
        moveAnim.runAnim = new AnimationClip();
        EngineLoop.Step();
        gm.state = GameManager.GAME_STATE.PLAY;
        EngineLoop.Step();
        Assert.True(moveAnim.anim.IsPlayingClip(moveAnim.idleAnim));

        // A stamina of 1 lets running last only a few steps, so recover mode begins within the
        // five steps of running.
        ctrl.staminaNow = 1f;
        VirtualInput.SetAxis("Vertical", 1f);
        VirtualInput.SetButton("Run", true);
        EngineLoop.Step();
        Assert.True(moveAnim.anim.IsPlayingClip(moveAnim.runAnim));
        // One running step moves the controller 10/60 along z, and one step in recover mode moves
        // it 5/60: half speed, with the walk clip playing.
        Assert.Equal(10f / 60f, ctrl.transform.position.z, 3);
        EngineLoop.Step(4);
        Assert.True(ctrl.isStaminaRecoverMode);
        Assert.Equal(Color.red, gui.gaze[0].color);
        float z = ctrl.transform.position.z;
        EngineLoop.Step();
        Assert.Equal(5f / 60f, ctrl.transform.position.z - z, 3);
        Assert.True(moveAnim.anim.IsPlayingClip(moveAnim.walkAnim));

        VirtualInput.SetButton("Run", false);
        VirtualInput.SetAxis("Vertical", 0f);
        VirtualInput.SetAxis("MouseX", 10f);
        EngineLoop.Step();
        // A MouseX of 10 turns the body by 20 degrees of yaw in one step.
        Assert.Equal(20f, ctrl.transform.eulerAngles.y, 2);
        ctrl.GetComponent<MouseLookRewired>().maxPitchAngle = 30f;
        VirtualInput.SetAxis("MouseY", -30f);                       // looks down past the limit
        EngineLoop.Step();
        // With maxPitchAngle at 30, pitch is clamped to 30 degrees even though the input asks for
        // more.
        Assert.Equal(30f, gm.plyaerCamera.transform.localEulerAngles.x, 2);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        // CursorVisible(true) shows the system cursor, unlocks it and switches on the virtual
        // cursor object.
        PlayerStateManager.Instance.CursorVisible(true);
        EngineLoop.Step();
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(PlayerStateManager.Instance.cursorManager.virtualCursor.gameObject.activeSelf);
    }
}
