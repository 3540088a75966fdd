/*
 * Moves a transform along a curve through a list of waypoint objects and waits for the end.
 * ExecAsync picks the moved object, snaps it to the first waypoint, and converts the list to
 * positions with MakePath. It then runs one DOPath tween whose completion callback sets the polled
 * flag and unparents the manager's transform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ActionDoMovePath : AIAction
{
    public List<GameObject> path;
    public bool customTargetEnabled;
    public bool targetPlayer;
    public Transform customTarget;
    public float moveTime;
    public PathType pathType = PathType.CatmullRom;
    public Ease ease;
    private Sequence sq;
    bool isComplate;
    private AIActionManager tmpManager;
    private void Awake()
    {
        isAsync = true;
        isComplate = false;
    }

    public override IEnumerator ExecAsync(AIActionManager manager)
    {
        if (targetPlayer && SingletonMonoBehaviour<PlayerStateManager>.Instance != null)
        {
            customTarget = SingletonMonoBehaviour<PlayerStateManager>.Instance.player.transform;
        }
        tmpManager = null;
        isComplate = false;
        tmpManager = manager;
        if(sq != null) sq.Kill();
        Transform work = manager.target.transform;
        if (customTargetEnabled && customTarget != null)
        {
            work = customTarget;
        }
        // Because the object snaps to the first point, the path needs at least one entry, and the
        // motion always starts there rather than from the object's current spot.
        work.transform.position = path[0].transform.position;
        sq = DOTween.Sequence();
        sq.Append(work.transform.DOPath(MakePath(), moveTime, pathType).SetEase(ease));
        sq.OnComplete(TweenComplate);

        while (!isComplate) yield return null;

    }

    /// <summary>
    /// Copies each waypoint's world position in list order, so three objects give a three-point
    /// array.
    /// </summary>
    public Vector3[] MakePath()
    {
        var work = new Vector3[path.Count];
        for (int i = 0; i < path.Count; i++)
        {
            work[i] = path[i].transform.position;
        }

        return work;
    }

    public void TweenComplate()
    {
        isComplate = true;
        if(tmpManager != null)
        {
            tmpManager.transform.parent = null;
        }
    }

    /// <summary>
    /// Names the waypoints Path0, Path1 and so on, by index.
    /// </summary>
    public void PathRename()
    {
        for (int i = 0; i < path.Count; i++)
        {
            path[i].name = "Path" + i;
        }
    }

    public override void Rename()
    {
        this.gameObject.name = "ActionDoMovePath";
    }
}
