/*
 * Drives an AIPath agent to movePoint as an asynchronous AI action. It starts a path search toward
 * that point and then polls each frame until HasArrived. It can optionally stop the agent and snap
 * it exactly onto movePoint's position and rotation.
 */
using System.Collections;
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

/// <summary>
/// AIActionのMove
/// </summary>
public class ActionAstarMove : AIAction
{
    public Transform movePoint;
    public float distance = 1;
    public float speed = 1;
    public AIPath path;
    /// <summary>
    /// 移動する位置に行ったらそこで移動をやめる
    /// </summary>
    public bool isinalizeMovement;

    private void Awake()
    {
        // Marks the action asynchronous, matching the multi-frame ExecAsync below.
        isAsync = true;
    }

    public override System.Collections.IEnumerator ExecAsync(AIActionManager manager)
    {
        path.canMove = true;
        path.canSearch = true;
        path.destination = movePoint.position;
        path.SearchPath();
        while (!HasArrived())
        {
            yield return null;
        }
        if (isinalizeMovement)
        {
            path.canMove = false;
            Vector3 nextPosition;
            Quaternion nextRotation;
            // With canMove off, one MovementUpdate yields the agent's next pose, and
            // FinalizeMovement then overrides it with movePoint's exact pose.
            path.MovementUpdate(Time.deltaTime, out nextPosition, out nextRotation);
            path.FinalizeMovement(movePoint.position, movePoint.rotation);
        }
    }


    private bool HasArrived()
    {
        // Arrival needs no search in flight and either the end reached or no path at all, so a
        // failed search also counts as arrival instead of looping forever.
        return !path.pathPending && (path.reachedEndOfPath || !path.hasPath);
    }

    /// <summary>
    /// 名前をつける
    /// </summary>
    public override void Rename()
    {
        this.gameObject.name = "ActionAstarMove";
    }
}
