// Stand-in for SensorToolkit's RaySensor: casts a ray of Length along the sensor's forward axis against
// the colliders' bounds. Objects on DetectsOnLayers are detected in order along the ray until the first
// collider on ObstructedByLayers, which stops the ray (and is detected too if on DetectsOnLayers).
// OnObstruction is raised when the ray becomes obstructed. Pulses itself every frame while enabled.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace SensorToolkit
{
    public class RaySensor : BaseVolumeSensor
    {
        [Serializable]
        public class ObstructionEventHandler : UnityEvent<RaySensor>
        {
        }

        public float Length = 5f;
        public LayerMask ObstructedByLayers = 0;
        public ObstructionEventHandler OnObstruction = new ObstructionEventHandler();

        private bool isObstructed;

        private void Update()
        {
            Pulse();
        }

        public override void Pulse()
        {
            Ray ray = new Ray(transform.position, transform.forward);
            List<KeyValuePair<Collider, float>> hits = new List<KeyValuePair<Collider, float>>();
            foreach (Collider c in FindObjectsOfType<Collider>())
            {
                float distance;
                if (c.enabled && !IsMount(c) && !IsIgnored(c) && c.bounds.IntersectRay(ray, out distance) && distance <= Length)
                {
                    hits.Add(new KeyValuePair<Collider, float>(c, distance));
                }
            }
            hits.Sort((a, b) => a.Value.CompareTo(b.Value));

            List<KeyValuePair<GameObject, float>> found = new List<KeyValuePair<GameObject, float>>();
            bool obstructed = false;
            foreach (KeyValuePair<Collider, float> hit in hits)
            {
                if ((DetectsOnLayers.value & (1 << hit.Key.gameObject.layer)) != 0)
                {
                    found.Add(new KeyValuePair<GameObject, float>(hit.Key.gameObject, hit.Value));
                }
                if ((ObstructedByLayers.value & (1 << hit.Key.gameObject.layer)) != 0)
                {
                    obstructed = true;
                    break;
                }
            }
            SetDetected(found);

            bool wasObstructed = isObstructed;
            isObstructed = obstructed;
            if (obstructed && !wasObstructed)
            {
                OnObstruction.Invoke(this);
            }
        }
    }
}
