/*
 * Behavior tree action that reads a sensor's visibility value for one object into a shared float.
 * It reports Success whenever the sensor resolves, whatever the value is. Callers must compare the
 * stored number themselves to branch on how visible the object is.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using SensorToolkit;
using UnityEngine;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;


namespace BehaviorDesigner.Integrations.SensorToolkit
{
    [TaskCategory("Sensor Toolkit")]
    [TaskDescription("Get the computed visibility of a GameObject from a sensor. Visibility is calculated when line of sight tests are enabled, it is the ratio of rays from the sensor to the GameObject that are unobstructed.")]
    public class SensorGetVisibility : SensorToolkitComponentAction<Sensor>
    {
	[RequiredField]
        [Tooltip("The game object owning the Sensor.")]
        public SharedGameObject target;

        [RequiredField]
        [Tooltip("The game object to check the visibility of.")]
        public SharedGameObject checkObject;

        [Tooltip("Stores the visibility ratio of the game object.")]
        public SharedFloat storeVisibility;
		
		
        public override void OnReset()
        {
            gameObject = null;
            // The float literal is converted to a SharedFloat holding zero.
            storeVisibility = 0f;
        }

        public override TaskStatus OnUpdate()
        {
            if (!UpdateCache(GetDefaultGameObject(target.Value))) return TaskStatus.Failure;

            // Only the sensor lookup can fail; the visibility result never changes the returned
            // status.
            storeVisibility.Value = sensor.GetVisibility(checkObject.Value);
	    return TaskStatus.Success;
        }
    }
}
