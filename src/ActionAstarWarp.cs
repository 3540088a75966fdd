/*
 * A synchronous action that teleports the manager target's AIPath agent to target's position and
 * clears its current path.
 */
using Pathfinding;
using UnityEngine;

/// <summary>
/// Astarのワープ処理
/// </summary>
public class ActionAstarWarp : AIAction
{
    public Transform target;

    private void Awake()
    {
        isAsync = false;
    }

    public override bool Exec(AIActionManager manager)
    {
        AIPath path = manager.target.GetComponent<AIPath>();
        path.Teleport(target.position, true);
        return true;
    }
}
