/*
 * Behavior tree action that replaces the contents of a sensor's ignore list with the objects in a
 * shared list, then succeeds.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using SensorToolkit;


namespace BehaviorDesigner.Integrations.SensorToolkit
{
    [TaskCategory("Sensor Toolkit")]
    [TaskDescription("Sets the ignore list array on a sensor")]
    public class SensorSetIgnoreList : SensorToolkitComponentAction<Sensor>
    {
        [RequiredField]
        [Tooltip("The game object owning the Sensor.")]
        public SharedGameObject target;
        
        [SharedRequired]
        [Tooltip("The array of GameObjects to ignore")]
        public SharedGameObjectList ignoreList;

        public override void OnReset()
        {
            gameObject = null;
            ignoreList = null;
        }

        public override TaskStatus OnUpdate()
        {
            if (!UpdateCache(GetDefaultGameObject(target.Value))) return TaskStatus.Failure;
            
            var count = ignoreList.Value.Count;
            // Clearing first means the result holds exactly the shared list's entries, and an
            // empty shared list leaves the sensor ignoring nothing. The items are copied, so later
            // edits to the shared list have no effect until the task runs again.
            sensor.IgnoreList.Clear();
            for (int i = 0; i < count; i++)
                sensor.IgnoreList.Add(ignoreList.Value[i]);
            
            return TaskStatus.Success;
        }
    }
}
