/*
 * Behavior tree action that finds, among the sensor's detected objects, the one closest to a given
 * world position, with optional tag and name filters. The query result is written to a shared
 * variable. The task succeeds only when a non-null object comes back.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using SensorToolkit;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;


namespace BehaviorDesigner.Integrations.SensorToolkit
{
    [TaskCategory("Sensor Toolkit")]
    [TaskDescription("Query a sensor for the nearest detected GameObject to a specified world position.")]
    public class SensorGetNearestToPoint : SensorToolkitComponentAction<Sensor>
    {
        [RequiredField]
        [Tooltip("The game object owning the Sensor.")]
        public SharedGameObject target;

        [RequiredField]
        [Tooltip("The world position to measure distance from.")]
        public SharedVector3 P;

        [Tooltip("Filter detected GameObjects with the specified tag.")]
        public SharedString tag;

        [Tooltip("Filter detected GameObjects with the specified name.")]
        public SharedString name;

        [Tooltip("Stores the GameObject nearest to the specified world position, if there are any.")]
        public SharedGameObject storeNearest;

        public override void OnReset()
        {
            gameObject = null;
            P          = null;
            tag        = null;
            name       = null;
            storeNearest   = null;
        }

        public override TaskStatus OnUpdate()
        {
            if (!UpdateCache(GetDefaultGameObject(target.Value))) return TaskStatus.Failure;

            // The query is picked by which strings are non-empty: both set picks the name-and-tag
            // query, tag alone the tag query, name alone the name query, and neither the
            // unfiltered one.
            if (!string.IsNullOrEmpty(tag.Value))
            {
                if (!string.IsNullOrEmpty(name.Value))
                {
                    storeNearest.Value = sensor.GetNearestToPointByNameAndTag(P.Value, name.Value, tag.Value);
                }
                else
                {
                    storeNearest.Value = sensor.GetNearestToPointByTag(P.Value, tag.Value);
                }
            }
            else if (!string.IsNullOrEmpty(name.Value))
            {
                storeNearest.Value = sensor.GetNearestToPointByName(P.Value, name.Value);
            }
            else
            {
                storeNearest.Value = sensor.GetNearestToPoint(P.Value);
            }

            // Null means nothing matched and gives Failure; the stored value is still overwritten,
            // so the earlier result is lost.
            if (storeNearest.Value != null)
                return TaskStatus.Success;
            else return TaskStatus.Failure;
        }
    }
}
