// Stand-in for Easy Character Movement's CharacterMovement (ECM.Components): no physics body;
// the character is always grounded and never on a platform, Move shifts the transform by
// velocity * Time.deltaTime, rotation is the transform's.
using UnityEngine;

namespace ECM.Components
{
    public class CharacterMovement : MonoBehaviour
    {
        public bool platformUpdatesRotation;
        public Vector3 capsuleCenter;
        public float capsuleRadius = 0.5f;
        public float capsuleHeight = 2f;

        public bool isGrounded
        {
            get { return true; }
        }

        public bool isOnPlatform
        {
            get { return false; }
        }

        public Vector3 platformAngularVelocity
        {
            get { return Vector3.zero; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        public void SetCapsuleDimensions(Vector3 center, float radius, float height)
        {
            capsuleCenter = center;
            capsuleRadius = radius;
            capsuleHeight = height;
        }

        public void Move(Vector3 velocity)
        {
            transform.position += velocity * Time.deltaTime;
        }
    }
}
