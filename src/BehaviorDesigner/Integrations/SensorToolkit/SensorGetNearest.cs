/*
 * Behavior tree action that stores the sensor's nearest detected object, optionally narrowed by
 * tag, name or both, and succeeds only when one is found. Filters are chosen in this order: both
 * strings set, tag only, name only, then no filter.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using SensorToolkit;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;


namespace BehaviorDesigner.Integrations.SensorToolkit
{
    [TaskCategory("Sensor Toolkit")]
    [TaskDescription("Query a sensor for it's nearest detected gameobject.")]
    public class SensorGetNearest : SensorToolkitComponentAction<Sensor>
    {
        [RequiredField]
        [Tooltip("The game object owning the Sensor.")]
        public SharedGameObject target;

        [Tooltip("Find the nearest detected GameObject with the specified tag.")]
        public SharedString tag;

        [Tooltip("Find the nearest detected GameObject with the specified name.")]
        public SharedString name;

        [Tooltip("Stores the nearest GameObject detected by the sensor, if there are any.")]
        public SharedGameObject storeNearest;

        public override void OnReset()
        {
            gameObject = null;
            tag        = null;
            name       = null;
            storeNearest   = null;
        }

        public override TaskStatus OnUpdate()
        {
            if (!UpdateCache(GetDefaultGameObject(target.Value))) return TaskStatus.Failure;

            // Null and empty strings both mean no filter, so an empty name with a set tag uses the
            // tag-only query.
            if (!string.IsNullOrEmpty(tag.Value))
            {
                if (!string.IsNullOrEmpty(name.Value))
                {
                    storeNearest.Value = sensor.GetNearestByNameAndTag(name.Value, tag.Value);
                }
                else
                {
                    storeNearest.Value = sensor.GetNearestByTag(tag.Value);
                }
            }
            else if (!string.IsNullOrEmpty(name.Value))
            {
                storeNearest.Value = sensor.GetNearestByName(name.Value);
            }
            else
            {
                storeNearest.Value = sensor.GetNearest();
            }

            // The stored value is overwritten on every update, so a null from the sensor replaces
            // any earlier result. The comparison uses Unity's GameObject null check, so a
            // destroyed object also counts as none found and gives Failure.
            if (storeNearest.Value != null)
                return TaskStatus.Success;
            else return TaskStatus.Failure;
        }
    }
}
