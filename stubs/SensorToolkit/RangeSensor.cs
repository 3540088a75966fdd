// Stand-in for SensorToolkit's RangeSensor: detects the colliders whose bounds come within SensorRange
// of the sensor's position. Pulses itself every frame unless SensorUpdateMode is Manual.
using System.Collections.Generic;
using UnityEngine;

namespace SensorToolkit
{
    public class RangeSensor : BaseVolumeSensor
    {
        public enum UpdateMode
        {
            EachFrame,
            Manual
        }

        public float SensorRange = 10f;
        public UpdateMode SensorUpdateMode = UpdateMode.EachFrame;

        private void Update()
        {
            if (SensorUpdateMode == UpdateMode.EachFrame)
            {
                Pulse();
            }
        }

        public override void Pulse()
        {
            Vector3 position = transform.position;
            List<KeyValuePair<GameObject, float>> found = new List<KeyValuePair<GameObject, float>>();
            foreach (Collider c in Candidates())
            {
                float distance = Mathf.Sqrt(c.bounds.SqrDistance(position));
                if (distance <= SensorRange)
                {
                    found.Add(new KeyValuePair<GameObject, float>(c.gameObject, distance));
                }
            }
            SetDetected(found);
        }
    }
}
