// Stand-in for Easy Character Movement's BaseFirstPersonController (ECM.Controllers): each Update
// reads input (HandleInput), turns the view (MouseLook.LookRotation, while that component is
// enabled), crouches, jumps (always grounded, so a jump lands the next frame) and moves the
// transform by moveDirection (local: x strafe, z forward/backward) * speed * Time.deltaTime, times
// runSpeedMultiplier while running, then AnimateView.
using ECM.Components;
using UnityEngine;

namespace ECM.Controllers
{
    [RequireComponent(typeof(CharacterMovement))]
    public class BaseFirstPersonController : MonoBehaviour
    {
        public float forwardSpeed = 5f;
        public float backwardSpeed = 3f;
        public float strafeSpeed = 4f;
        public float runSpeedMultiplier = 2f;
        public float standingHeight = 2f;
        public float crouchingHeight = 1f;
        public Transform cameraTransform;

        public Vector3 moveDirection;
        public bool jump;
        public bool crouch;
        public bool run;
        public bool isJumping;
        public bool isCrouching;

        public CharacterMovement movement;
        public MouseLook mouseLook;
        bool lookInitialised;

        void Awake()
        {
            movement = GetComponent<CharacterMovement>();
        }

        void Update()
        {
            HandleInput();
            UpdateRotation();
            isCrouching = crouch;
            Jump();
            Move();
            AnimateView();
        }

        void UpdateRotation()
        {
            if (mouseLook == null)
            {
                mouseLook = GetComponent<MouseLook>();
            }
            if (cameraTransform == null)
            {
                Camera cam = GetComponentInChildren<Camera>();
                cameraTransform = cam != null ? cam.transform : null;
            }
            if (mouseLook == null || cameraTransform == null || !mouseLook.enabled)
            {
                return;
            }
            if (!lookInitialised)
            {
                mouseLook.Init(transform, cameraTransform);
                lookInitialised = true;
            }
            mouseLook.LookRotation(movement, cameraTransform);
        }

        void Move()
        {
            var local = new Vector3(moveDirection.x * strafeSpeed, 0f, moveDirection.z * (moveDirection.z >= 0f ? forwardSpeed : backwardSpeed));
            if (run)
            {
                local *= runSpeedMultiplier;
            }
            movement.Move(transform.rotation * local);
        }

        /// <summary>
        /// Empty here, so moveDirection, jump, crouch and run change only when a subclass or caller
        /// sets them, unlike ECM, whose HandleInput reads them from Unity's input axes and keys.
        /// </summary>
        protected virtual void HandleInput()
        {
        }

        protected virtual void Jump()
        {
            if (isJumping && movement.isGrounded)
            {
                isJumping = false;
            }
            else if (jump && movement.isGrounded)
            {
                isJumping = true;
            }
        }

        protected virtual void AnimateView()
        {
        }
    }
}
