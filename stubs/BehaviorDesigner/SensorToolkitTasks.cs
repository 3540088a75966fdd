// Stand-in for Behavior Designer's SensorToolkit integration: the base classes of the sensor tasks.
// The sensor is looked up on the GameObject given to UpdateCache.
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Sensor = SensorToolkit.Sensor;

namespace BehaviorDesigner.Integrations.SensorToolkit
{
    public abstract class SensorToolkitComponentAction<T> : Action where T : Sensor
    {
        protected T sensor;
        private GameObject cachedGameObject;

        protected T volumeSensor
        {
            get { return sensor; }
        }

        protected bool UpdateCache(GameObject go)
        {
            return SensorCache.Update(go, ref cachedGameObject, ref sensor);
        }
    }

    public abstract class SensorToolkitComponentConditional<T> : Conditional where T : Sensor
    {
        protected T sensor;
        private GameObject cachedGameObject;

        protected bool UpdateCache(GameObject go)
        {
            return SensorCache.Update(go, ref cachedGameObject, ref sensor);
        }
    }

    static class SensorCache
    {
        // Looks the sensor up again only when the GameObject changes; false when there is none.
        public static bool Update<T>(GameObject go, ref GameObject cachedGameObject, ref T sensor) where T : Sensor
        {
            if (go == null)
            {
                return false;
            }
            if (go != cachedGameObject)
            {
                cachedGameObject = go;
                sensor = go.GetComponent<T>();
            }
            return sensor != null;
        }
    }
}
