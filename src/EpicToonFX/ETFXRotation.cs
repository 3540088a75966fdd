/*
 * Spins the object each frame by rotateVector degrees per second, around its own axes or the world
 * axes as chosen by rotateSpace.
 */
using UnityEngine;

namespace EpicToonFX
{
    public class ETFXRotation : MonoBehaviour
    {
        [Header("Rotate axises by degrees per second")]
        public Vector3 rotateVector = Vector3.zero;
        public enum spaceEnum { Local, World }
        public spaceEnum rotateSpace;
        // Use this for initialization
        void Start()
        {

        }
        // Update is called once per frame
        void Update()
        {
            // Scaled by frame time, so the speed does not depend on frame rate: (0, 90, 0) makes a
            // quarter turn per second.
            if (rotateSpace == spaceEnum.Local)
                transform.Rotate(rotateVector * Time.deltaTime, Space.Self);

            if (rotateSpace == spaceEnum.World)
                transform.Rotate(rotateVector * Time.deltaTime, Space.World);
        }
    }
}
