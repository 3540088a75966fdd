// Stand-in for SensorToolkit's TriggerSensor: detects the colliders whose bounds overlap the bounds of
// the collider on the sensor's own GameObject, checked every frame and on Pulse. As with Unity's
// trigger messages, one of the two needs a Rigidbody or CharacterController, and colliders of the
// same Rigidbody do not meet.
using System.Collections.Generic;
using UnityEngine;

namespace SensorToolkit
{
    public class TriggerSensor : BaseVolumeSensor
    {
        public enum UpdateMode
        {
            EachFrame,
            Manual
        }

        // Kept as set: no line-of-sight tests are made.
        public UpdateMode LineOfSightUpdateMode = UpdateMode.EachFrame;

        private void Update()
        {
            Pulse();
        }

        public override void Pulse()
        {
            List<KeyValuePair<GameObject, float>> found = new List<KeyValuePair<GameObject, float>>();
            Collider own = GetComponent<Collider>();
            if (own != null && own.enabled)
            {
                Bounds bounds = own.bounds;
                Rigidbody body = own.attachedRigidbody;
                bool ownHasBody = own is CharacterController || body != null;
                foreach (Collider c in Candidates())
                {
                    Rigidbody otherBody = c.attachedRigidbody;
                    bool meets = (ownHasBody || c is CharacterController || otherBody != null) && (body == null || body != otherBody);
                    if (meets && bounds.Intersects(c.bounds))
                    {
                        float distance = Vector3.Distance(bounds.center, c.bounds.center);
                        found.Add(new KeyValuePair<GameObject, float>(c.gameObject, distance));
                    }
                }
            }
            SetDetected(found);
        }
    }
}
