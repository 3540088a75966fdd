/*
 * Behavior tree action that asks a volume sensor which line-of-sight transforms on a given object
 * are visible, and stores their GameObjects as a list. It succeeds whenever the sensor resolves,
 * even when no targets are visible.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using SensorToolkit;
using UnityEngine;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

namespace BehaviorDesigner.Integrations.SensorToolkit
{
    [TaskCategory("Sensor Toolkit")]
    [TaskDescription("For a given detected object get an array of all its ray cast targets that passed line of sight tests.")]
    public class SensorGetVisibleRaycastTargets : SensorToolkitComponentAction<BaseVolumeSensor>
    {
        [RequiredField]
        [Tooltip("The game object owning the sensor.")]
        public SharedGameObject target;
        
        [RequiredField]
        [Tooltip("The target object whose raycast targets should be queried.")]
        public SharedGameObject targetObject;

        [Tooltip("Store the array of visible LOSTarget GameObjects here.")]
        [SharedRequired]
        public SharedGameObjectList storeTargetGameObjects;
       
        public override void OnReset()
        {
            gameObject          = null;
            targetObject        = null;
            storeTargetGameObjects = null;
        }

        public override TaskStatus OnUpdate()
        {
            if (!UpdateCache(GetDefaultGameObject(target.Value)))
                return TaskStatus.Failure;

            var transforms = volumeSensor.GetVisibleTransforms(targetObject.Value);
            // A new list is built on every update instead of reusing the stored one, so any list
            // handed out earlier through the shared variable stays as it was.
            var targets = new List<GameObject>();

            // Each transform is mapped to its GameObject in the order the sensor returned them. An
            // empty result gives an empty list, not null.
            for (int i = 0; i < transforms.Count; i++)
            {
                targets.Add(transforms[i].gameObject);
            }

            storeTargetGameObjects.Value = targets;
            
            return TaskStatus.Success;
        }
    }
}
