/*
 * Behavior tree action for area sensors that stores the GameObjects of the line-of-sight
 * transforms the sensor reports visible on a given object. It follows the same steps as the volume
 * version: resolve the sensor, query it, convert the transforms to GameObjects, store them, and
 * return Success even for an empty list.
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
    public class SensorGetVisibleRaycastTargets2D : SensorToolkitComponentAction<BaseAreaSensor>
    {
        [RequiredField]
        [Tooltip("The game object owning the sensor.")]
        public SharedGameObject target;
        
        [RequiredField]
        [Tooltip("The target object whose raycast targets should be queried.")]
        public SharedGameObject targetObject;

        [Tooltip("Store the array of visible LOSTarget Transforms here.")]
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
            // Only a failed sensor lookup gives Failure; an object with no visible targets still
            // succeeds.
            if (!UpdateCache(GetDefaultGameObject(target.Value)))
                return TaskStatus.Failure;

            var transforms = volumeSensor.GetVisibleTransforms(targetObject.Value);
            // A fresh list on each update leaves earlier stored lists unchanged, and the loop
            // keeps the sensor's ordering.
            var targets = new List<GameObject>();

            for (int i = 0; i < transforms.Count; i++)
            {
                targets.Add(transforms[i].gameObject);
            }

            storeTargetGameObjects.Value = targets;
            
            return TaskStatus.Success;
        }
    }
    
}
