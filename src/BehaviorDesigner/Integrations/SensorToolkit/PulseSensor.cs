/*
 * Behavior tree action that resolves the sensor from the target object and makes it run a
 * detection pass right away, then reports Success.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using SensorToolkit;
using UnityEngine;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

namespace BehaviorDesigner.Integrations.SensorToolkit
{
    [TaskCategory("Sensor Toolkit")]
    [TaskDescription("Manually perform a test on a sensor to refresh it's list of detected GameObjects.")]
    public class PulseSensor : SensorToolkitComponentAction<Sensor>
    {
        [RequiredField]
        [Tooltip("The game object owning the Sensor.")]
        public SharedGameObject target;

        public override void OnReset()
        {
            gameObject = null;
        }

        public override TaskStatus OnUpdate()
        {
            // If UpdateCache returns false the task fails without pulsing; otherwise it pulses
            // once and finishes in a single tick.
            if (!UpdateCache(GetDefaultGameObject(target.Value))) return TaskStatus.Failure;
            sensor.Pulse();

            return TaskStatus.Success;
        }
    }
}
