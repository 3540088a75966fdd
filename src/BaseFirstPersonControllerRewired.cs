/*
 * Drives a first-person character from Rewired player 0. Each input pass reads move, jump, crouch
 * and run, then spends or refills stamina; running out of stamina locks running until stamina is
 * full again. The view pass eases the camera toward standing or crouching height. The jump
 * override fires onJumpEnd before the base jump logic. When isControll is false, all input is
 * zeroed so the character gets no movement.
 */
using ECM.Controllers;
using Rewired;
using UnityEngine;
using UnityEngine.Events;

public class BaseFirstPersonControllerRewired : BaseFirstPersonController
{
    public Transform cameraObject;

    public float radius = 0.4f;

    public float staminaMax = 100.0f;
    //スタミナ現在値
    public float staminaNow = 100.0f;
    //スタミナ減少値(ダッシュ時に減少
    public float staminaGain = 15.0f;
    //スタミナ回復値
    public float staminaRecover = 15.0f;

    public string horizontalKey = "Horizontal";
    public string verticalKey = "Vertical";
    public string jumpKey = "Jump";
    public string crouchKey = "Crouch";
    public string runKey = "Run";

    public bool isStaminaRecoverMode = false;

    public bool staminaInfinite;

    public bool speedUpMode;
    public bool isControll;

    public Rewired.Player _pl;

    public UnityEngine.Events.UnityEvent onJumpEnd;
    public bool isMove;
    void Start()
    {
        // HandleInput reads _pl whenever isControll is true, so this lookup has to happen before
        // any controlled input pass.
        _pl = ReInput.players.GetPlayer(0);

        // The capsule centre sits at half the standing height, so its bottom rests at the
        // transform origin; for example, a height of 2 puts the centre at y=1.
        movement.SetCapsuleDimensions(new Vector3(0, standingHeight / 2, 0), radius, standingHeight);
    }

    protected override void AnimateView()
    {
        var height = isCrouching ? crouchingHeight : standingHeight;

        // The camera moves at most 5 units per second, so a 1-unit gap between standing and
        // crouching height closes in about 0.2 seconds of frames.
        cameraObject.localPosition = Vector3.MoveTowards(cameraObject.localPosition, new Vector3(0, height, 0), 5f * Time.deltaTime);
    }

    protected override void HandleInput()
    {
        if (isControll == false)
        {
            // Clearing the fields stops values from the last controlled pass from lingering while
            // control is off.
            moveDirection = new Vector3(0, 0, 0);
            jump = false;
            crouch = false;
            run = false;
            return;
        }
        moveDirection = new Vector3
        {
            // Forward / Backward
            x = _pl.GetAxisRaw(horizontalKey),

            // Right / Left
            y = 0.0f,

            // Up / Down
            z = _pl.GetAxisRaw(verticalKey),
        };

        jump = _pl.GetButton(jumpKey);
        crouch = _pl.GetButton(crouchKey);
        run = _pl.GetButton(runKey);

        if (moveDirection == Vector3.zero)
        {
            isMove = false;
        }
        else
        {
            isMove = true;
        }
        // Stamina drains by staminaGain per second only while running with movement input.
        // Reaching 0 sets recover mode, which blocks running until stamina refills to staminaMax;
        // with the defaults that takes about 100/15 ≈ 6.7 s.
        if (staminaInfinite == false)
        {
            //スタミナ回復モードなので走らない
            if (isStaminaRecoverMode)
            {
                run = false;
            }
            if (run && isMove)
            {
                staminaNow -= staminaGain * Time.deltaTime;
                if (staminaNow <= 0)
                {
                    isStaminaRecoverMode = true;
                }
            }
            else
            {
                staminaNow += staminaRecover * Time.deltaTime;
                if (staminaNow >= staminaMax)
                {
                    staminaNow = staminaMax;
                    isStaminaRecoverMode = false;
                }
            }
        }
        else
        {
            staminaNow = staminaMax;
            isStaminaRecoverMode = false;
        }
    }

    protected override void Jump()
    {
        // This is true when a jump was in progress and the character is grounded again, so
        // onJumpEnd marks landing; it is checked before base.Jump runs.
        if (isJumping && movement.isGrounded == true)
        {
            onJumpEnd.Invoke();
        }
        base.Jump();
    }
}
