/*
 * Behavior tree conditional that succeeds when the sensor currently detects a specific object and
 * fails otherwise. It can also copy the answer into a shared bool.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using SensorToolkit;
using UnityEngine;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

namespace BehaviorDesigner.Integrations.SensorToolkit
{
    [TaskCategory("Sensor Toolkit")]
    [TaskDescription("Query a sensor if it currently detects a specific Game Object.")]
    public class SensorIsDetected : SensorToolkitComponentConditional<Sensor>
    {
        [RequiredField]
        [Tooltip("The game object owning the Sensor.")]
        public SharedGameObject target;

        [RequiredField]
        [Tooltip("Check if this Game Object is currently detected.")]
        public SharedGameObject checkGameObject;

        [Tooltip("Stores the result, is it detected or not.")]
        public SharedBool storeResult;

        public override void OnReset()
        {
            gameObject      = null;
            checkGameObject = null;
            storeResult     = null;
        }

        public override TaskStatus OnUpdate()
        {
            // doCheck both runs the query and writes storeResult, so whenever the lookup works the
            // status and the stored bool agree.
            return (doCheck()) ? TaskStatus.Success : TaskStatus.Failure;
        }

        private bool doCheck()
        {
            // When the sensor lookup fails, the task reports not detected and leaves storeResult
            // untouched, so the bool may still hold an older value.
            if (!UpdateCache(GetDefaultGameObject(target.Value))) return false;

            var isDetected = sensor.IsDetected(checkGameObject.Value);

            // IsNone is true when no variable is bound, so the write is skipped in that case.
            if (!storeResult.IsNone) storeResult.Value = isDetected;

            return isDetected;
        }
    }
}
