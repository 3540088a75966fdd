/*
 * Moves a transform to a waypoint's position with DOTween and waits until it arrives. On
 * completion, the callback sets the flag the coroutine polls and detaches the manager's transform
 * from its parent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ActionDoMove : AIAction
{
    public Transform movePoint;
    public bool customTargetEnabled;
    public bool targetPlayer;
    public Transform customTarget;
    public float moveTime;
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

        // With targetPlayer set, the player's transform overwrites customTarget, but the player is
        // moved only when customTargetEnabled is also true.
        if(targetPlayer && SingletonMonoBehaviour<PlayerStateManager>.Instance != null)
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

        sq = DOTween.Sequence();
        // The destination is sampled once at the start, so moving movePoint afterwards does not
        // change where the tween ends.
        sq.Append(work.DOMove(movePoint.transform.position, moveTime).SetEase(ease));
        sq.OnComplete(TweenComplate);

        while (!isComplate) yield return null;

    }



    public void TweenComplate()
    {
        isComplate = true;
        if(tmpManager != null)
        {
            tmpManager.transform.parent = null;
        }
    }

    public override void Rename()
    {
        this.gameObject.name = "ActionDoTweenMove";
    }
}
