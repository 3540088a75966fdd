// Stand-in for Behavior Designer's SensorToolkit integration: the base classes of the sensor tasks.
// The sensor is looked up on the GameObject given to UpdateCache; OnStart caches the owner's sensor.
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

        public override void OnStart()
        {
            UpdateCache(gameObject);
        }

        protected bool UpdateCache(GameObject go)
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

    public abstract class SensorToolkitComponentConditional<T> : Conditional where T : Sensor
    {
        protected T sensor;
        private GameObject cachedGameObject;

        public override void OnStart()
        {
            UpdateCache(gameObject);
        }

        protected bool UpdateCache(GameObject go)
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
