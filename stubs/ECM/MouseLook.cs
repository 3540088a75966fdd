// Stand-in for Easy Character Movement's MouseLook (ECM.Components): the look settings and the
// target rotations a subclass turns; BaseFirstPersonController calls LookRotation every frame.
// This base class reads no input itself.
using UnityEngine;

namespace ECM.Components
{
    public class MouseLook : MonoBehaviour
    {
        public bool lockCursor = true;
        public float lateralSensitivity = 2f;
        public float verticalSensitivity = 2f;
        public bool smooth;
        public float smoothTime = 5f;
        public bool clampPitch = true;
        public float minPitchAngle = -90f;
        public float maxPitchAngle = 90f;

        protected Quaternion characterTargetRotation;
        protected Quaternion cameraTargetRotation;

        public virtual void Init(Transform characterTransform, Transform cameraTransform)
        {
            characterTargetRotation = characterTransform.localRotation;
            cameraTargetRotation = cameraTransform.localRotation;
        }

        /// <summary>
        /// Empty in this stub, so neither target rotation nor any transform changes; in ECM this
        /// method turns the character and camera from the mouse input.
        /// </summary>
        public virtual void LookRotation(CharacterMovement movement, Transform cameraTransform)
        {
        }

        protected Quaternion ClampPitch(Quaternion q)
        {
            q.x /= q.w;
            q.y /= q.w;
            q.z /= q.w;
            q.w = 1f;
            float pitch = Mathf.Clamp(2f * Mathf.Rad2Deg * System.MathF.Atan(q.x), minPitchAngle, maxPitchAngle);
            q.x = System.MathF.Tan(0.5f * Mathf.Deg2Rad * pitch);
            return q;
        }

        protected virtual void UpdateCursorLock()
        {
            Cursor.lockState = lockCursor ? CursorLockMode.Locked : CursorLockMode.None;
            Cursor.visible = !lockCursor;
        }
    }
}
