/*
 * Behavior Designer action that applies the shared stop and slowdown distances to the npc's AIPath
 * and enables it, returning Success every tick even when no AIPath is found.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Pathfinding;

public class AIPathSettingUpdate : Action
{
    public SharedGameObject npc;
    public SharedFloat endReachedDistance;
    public SharedFloat slowDownDistance;

    public override void OnStart()
    {
    }

    public override TaskStatus OnUpdate()
    {
        var aster = npc.Value.GetComponent<AIPath>();
        if (aster != null)
        {
            aster.endReachedDistance = endReachedDistance.Value;
            aster.slowdownDistance = slowDownDistance.Value;
            aster.enabled = true;
        }

        return TaskStatus.Success;
    }
}
