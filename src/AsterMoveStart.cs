/*
 * Behavior Designer action that lets the target's AIPath move again by clearing isStopped,
 * allowing searches and movement, and enabling it; Success is returned whether or not an AIPath
 * exists.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Pathfinding;

public class AsterMoveStart : Action
{
    public SharedGameObject target;

    public override void OnStart()
    {
    }

    public override TaskStatus OnUpdate()
    {
         var aiPath = target.Value.GetComponent<AIPath>();
        if (aiPath != null)
        {
            aiPath.isStopped = false;
            aiPath.canSearch = true;
            aiPath.canMove = true;
            aiPath.enabled = true;
        }

        return TaskStatus.Success;
    }
}
