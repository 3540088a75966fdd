/*
 * Adds the frame's delta time to the shared timer on each tick and succeeds; nothing here resets
 * the running total.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public class ActionTimerCount : Action
{
    public SharedFloat timerCount = 0;
    public override void OnStart()
    {

    }

    public override TaskStatus OnUpdate()
    {
        timerCount.Value += Time.deltaTime;
        return TaskStatus.Success;
    }
}
