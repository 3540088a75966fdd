using UnityEngine;
using Rewired;
using ECM.Components;

public class MouseLookRewired : MouseLook
{
    public bool isControll;

    public Rewired.Player _pl;

    public bool inversionX;
    public bool inversionY;

    public string mouseXKey = "MouseX";
    public string mouseYKey = "MouseY";

    public float joystickMultiply = 1.0f;

    public RewiredVirtualCursor virtualCursor;
    void Start()
    {
        _pl = ReInput.players.GetPlayer(0);
    }
    /// <summary>
    /// Update look rotation. Rotate the character and the camera arround their axes
    /// taking into account this behaviour settings.
    /// </summary>
    /// <param name="movement"> Movement component. </param>
    /// <param name="cameraTransform"> Camera transform component. </param>

    public override void LookRotation(CharacterMovement movement, Transform cameraTransform)
    {
        if (isControll == false)
        {
            return;
        }
        //Pitch & lateral rotations
        var MouseX = _pl.GetAxis(mouseXKey);
        var MouseY = _pl.GetAxis(mouseYKey);

        // Joystick input gets its own scale on top of the sensitivities.
        if (virtualCursor != null)
        {
            //ジョイスティックXbox1の速度修正が必要だった 13の倍が丁度〇
            if (virtualCursor.isJoystickConnect)
            {
                MouseX *= joystickMultiply;
                MouseY *= joystickMultiply;
            }
        }
        if (inversionX)
        {
            MouseX *= -1;
        }
        if (inversionY)
        {
            MouseY *= -1;
        }

        // Yaw turns the character and pitch turns only the camera, negated so positive Y looks up.
        float lateralRotation = MouseX * lateralSensitivity;
        float verticalRotation = MouseY * verticalSensitivity;

        Quaternion characterDeltaRotation = Quaternion.Euler(0f, lateralRotation, 0f);
        Quaternion cameraDeltaRotation = Quaternion.Euler(-verticalRotation, 0f, 0f);

        // Accumulate

        characterTargetRotation *= characterDeltaRotation;
        cameraTargetRotation *= cameraDeltaRotation;

        // Clamp pitch

        if (clampPitch) cameraTargetRotation = ClampPitch(cameraTargetRotation);

        // Smooth or instant rotation

        if (smooth)
        {
            // Rotate character when is on platform

            if (movement.platformUpdatesRotation && movement.isOnPlatform && movement.platformAngularVelocity != Vector3.zero)
            {
                // Combine platform and player characterTargetRotation

                characterTargetRotation *= Quaternion.Euler(movement.platformAngularVelocity * Mathf.Rad2Deg * Time.deltaTime);
            }

            // smoothTime times deltaTime is the Slerp fraction; values at or above 1 per frame
            // snap straight to the target.
            movement.rotation = Quaternion.Slerp(movement.rotation, characterTargetRotation, smoothTime * Time.deltaTime);
            cameraTransform.localRotation = Quaternion.Slerp(cameraTransform.localRotation, cameraTargetRotation, smoothTime * Time.deltaTime);
        }
        else
        {
            // Rotate character when on platform

            movement.rotation *= characterDeltaRotation;
            cameraTransform.localRotation *= cameraDeltaRotation;

            // Clamp pitch

            if (clampPitch) cameraTransform.localRotation = ClampPitch(cameraTransform.localRotation);
        }

        // Update cursor visibility

        UpdateCursorLock();
    }
}
