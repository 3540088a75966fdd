/*
 * Behavior tree action that asks a sensor for the objects it currently detects and writes them as
 * a list to a shared variable. The optional tag and name settings decide which of four sensor
 * queries runs. The task reports Success only when the stored list has at least one entry, so a
 * tree can branch on whether anything was seen.
 */
using SensorToolkit;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

namespace BehaviorDesigner.Integrations.SensorToolkit
{
    [TaskCategory("Sensor Toolkit")]
    [TaskDescription("Query a sensor for all GameObjects it has detected.")]
    public class SensorGetDetected : SensorToolkitComponentAction<Sensor>
    {
        [RequiredField]
        [Tooltip("The game object owning the Sensor.")]
        public SharedGameObject target;

        [Tooltip("Filter detected GameObjects with the specified tag.")]
        public SharedString tag;

        [Tooltip("Filter detected GameObjects with the specified name.")]
        public SharedString name;

        [Tooltip("Stores GameObjects detected by the sensor, if there is one.")]
        public SharedGameObjectList storeDetected;

        public override void OnReset()
        {
            gameObject   = null;
            tag          = null;
            name         = null;
            storeDetected = null;
        }

        public override TaskStatus OnUpdate()
        {
            if (!UpdateCache(GetDefaultGameObject(target.Value))) return TaskStatus.Failure;

            // A null or empty string counts as no filter. With both strings set the combined query
            // runs. With the tag set and the name empty, control falls through to the tag-only
            // query, and with both empty every detected object is returned.
            if (!string.IsNullOrEmpty(tag.Value))
            {
                if (!string.IsNullOrEmpty(name.Value))
                {
                    storeDetected.Value = sensor.GetDetectedByNameAndTag(name.Value, tag.Value);
                }
                else
                {
                    storeDetected.Value = sensor.GetDetectedByTag(tag.Value);
                }
            }
            else if (!string.IsNullOrEmpty(name.Value))
            {
                storeDetected.Value = sensor.GetDetectedByName(name.Value);
            }
            else
            {
                storeDetected.Value = sensor.GetDetected();
            }

            // The list is stored even when it is empty, replacing any earlier result, and an empty
            // list gives Failure.
            if (storeDetected.Value.Count > 0)
                return TaskStatus.Success;
            else return TaskStatus.Failure;
        }
    }
}
