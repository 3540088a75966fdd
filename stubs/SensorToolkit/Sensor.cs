// Stand-in for SensorToolkit (Sensor): a working replacement that detects over the engine's colliders.
// A sensor never detects colliders on its own GameObject, its parents or its children, nor objects in
// IgnoreList or off DetectsOnLayers. No line-of-sight tests are made.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace SensorToolkit
{
    [Serializable]
    public class SensorEventHandler : UnityEvent<GameObject, Sensor>
    {
    }

    public abstract class Sensor : MonoBehaviour
    {
        public LayerMask DetectsOnLayers = -1;
        public List<GameObject> IgnoreList = new List<GameObject>();
        public SensorEventHandler OnDetected = new SensorEventHandler();
        public SensorEventHandler OnLostDetection = new SensorEventHandler();

        // Ordered nearest first as of the last pulse. It is the sensor's own list: a caller that clears
        // it drops the detections until the next pulse finds (and reports) them again.
        private readonly List<GameObject> detectedObjects = new List<GameObject>();

        public List<GameObject> DetectedObjects
        {
            get { return detectedObjects; }
        }

        public List<GameObject> DetectedObjectsOrderedByDistance
        {
            get { return new List<GameObject>(detectedObjects); }
        }

        public abstract void Pulse();

        public bool IsDetected(GameObject go)
        {
            return go != null && detectedObjects.Contains(go);
        }

        // 1 for a detected object, 0 otherwise (no line-of-sight rays are cast).
        public float GetVisibility(GameObject go)
        {
            return IsDetected(go) ? 1f : 0f;
        }

        public List<GameObject> GetDetected()
        {
            return GetDetectedByNameAndTag(null, null);
        }

        public List<GameObject> GetDetectedByName(string name)
        {
            return GetDetectedByNameAndTag(name, null);
        }

        public List<GameObject> GetDetectedByTag(string tag)
        {
            return GetDetectedByNameAndTag(null, tag);
        }

        public List<GameObject> GetDetectedByNameAndTag(string name, string tag)
        {
            List<GameObject> result = new List<GameObject>();
            foreach (GameObject go in detectedObjects)
            {
                if (Matches(go, name, tag))
                {
                    result.Add(go);
                }
            }
            return result;
        }

        public GameObject GetNearest()
        {
            return GetNearestByNameAndTag(null, null);
        }

        public GameObject GetNearestByName(string name)
        {
            return GetNearestByNameAndTag(name, null);
        }

        public GameObject GetNearestByTag(string tag)
        {
            return GetNearestByNameAndTag(null, tag);
        }

        public GameObject GetNearestByNameAndTag(string name, string tag)
        {
            List<GameObject> matching = GetDetectedByNameAndTag(name, tag);
            return matching.Count > 0 ? matching[0] : null;
        }

        public GameObject GetNearestToPoint(Vector3 p)
        {
            return GetNearestToPointByNameAndTag(p, null, null);
        }

        public GameObject GetNearestToPointByName(Vector3 p, string name)
        {
            return GetNearestToPointByNameAndTag(p, name, null);
        }

        public GameObject GetNearestToPointByTag(Vector3 p, string tag)
        {
            return GetNearestToPointByNameAndTag(p, null, tag);
        }

        public GameObject GetNearestToPointByNameAndTag(Vector3 p, string name, string tag)
        {
            GameObject nearest = null;
            float nearestDistance = float.MaxValue;
            foreach (GameObject go in GetDetectedByNameAndTag(name, tag))
            {
                float distance = Vector3.Distance(p, go.transform.position);
                if (distance < nearestDistance)
                {
                    nearest = go;
                    nearestDistance = distance;
                }
            }
            return nearest;
        }

        private static bool Matches(GameObject go, string name, string tag)
        {
            if (go == null)
            {
                return false;
            }
            return (name == null || go.name == name) && (tag == null || go.tag == tag);
        }

        // The enabled colliders of active objects that this sensor may detect.
        protected List<Collider> Candidates()
        {
            List<Collider> result = new List<Collider>();
            foreach (Collider c in FindObjectsOfType<Collider>())
            {
                if (c.enabled && !IsMount(c) && !IsIgnored(c) && (DetectsOnLayers.value & (1 << c.gameObject.layer)) != 0)
                {
                    result.Add(c);
                }
            }
            return result;
        }

        protected bool IsIgnored(Collider c)
        {
            return IgnoreList.Contains(c.gameObject);
        }

        // A collider on the sensor's own object, a parent or a child of it.
        protected bool IsMount(Collider c)
        {
            Transform other = c.transform;
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (t == other)
                {
                    return true;
                }
            }
            for (Transform t = other; t != null; t = t.parent)
            {
                if (t == transform)
                {
                    return true;
                }
            }
            return false;
        }

        // Replaces the detections with the found objects and their distances, then raises
        // OnLostDetection and OnDetected for what changed.
        protected void SetDetected(List<KeyValuePair<GameObject, float>> found)
        {
            found.Sort((a, b) => a.Value.CompareTo(b.Value));
            List<GameObject> previous = new List<GameObject>(detectedObjects);
            detectedObjects.Clear();
            foreach (KeyValuePair<GameObject, float> pair in found)
            {
                if (!detectedObjects.Contains(pair.Key))
                {
                    detectedObjects.Add(pair.Key);
                }
            }
            foreach (GameObject go in previous)
            {
                if (!detectedObjects.Contains(go))
                {
                    OnLostDetection.Invoke(go, this);
                }
            }
            foreach (GameObject go in new List<GameObject>(detectedObjects))
            {
                if (!previous.Contains(go))
                {
                    OnDetected.Invoke(go, this);
                }
            }
        }
    }

    // Stand-in for SensorToolkit's BaseVolumeSensor: the 3D sensors.
    public abstract class BaseVolumeSensor : Sensor
    {
        // The detected object's own transform as its one target point (no line-of-sight targets).
        public List<Transform> GetVisibleTransforms(GameObject go)
        {
            List<Transform> result = new List<Transform>();
            if (IsDetected(go))
            {
                result.Add(go.transform);
            }
            return result;
        }
    }

    // Stand-in for SensorToolkit's BaseAreaSensor: the 2D sensors (none is placed by the game).
    public abstract class BaseAreaSensor : Sensor
    {
        public List<Transform> GetVisibleTransforms(GameObject go)
        {
            List<Transform> result = new List<Transform>();
            if (IsDetected(go))
            {
                result.Add(go.transform);
            }
            return result;
        }
    }
}
