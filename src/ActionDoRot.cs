/*
 * Rotates a transform to match another transform's world Euler angles over moveTime, then waits.
 * The coroutine polls a flag set by the tween's completion callback, which also detaches the
 * manager's transform from its parent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ActionDoRot : AIAction
{
    public Transform rotPoint;
    public bool customTargetEnabled;
    public bool targetPlayer;
    public Transform customTarget;
    public float moveTime;
    public RotateMode mode;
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
        // targetPlayer swaps customTarget for the player's transform, but the player is rotated
        // only if customTargetEnabled is true as well.
        if (targetPlayer && SingletonMonoBehaviour<PlayerStateManager>.Instance != null)
        {
            customTarget = SingletonMonoBehaviour<PlayerStateManager>.Instance.player.transform;
        }
        tmpManager = null;
        isComplate = false;
        tmpManager = manager;
        if (sq != null) sq.Kill();

        Transform work = manager.target.transform;
        if (customTargetEnabled && customTarget != null)
        {
            work = customTarget;
        }

        sq = DOTween.Sequence();
        // The goal angles are read once, and mode decides how DOTween travels to them, for example
        // the shortest way or beyond 360 degrees.
        sq.Append(work.DORotate(rotPoint.transform.eulerAngles, moveTime, mode).SetEase(ease));
        sq.OnComplete(TweenComplate);

        while (!isComplate) yield return null;

    }



    public void TweenComplate()
    {
        isComplate = true;
        if (tmpManager != null)
        {
            tmpManager.transform.parent = null;
        }
    }

    public override void Rename()
    {
        this.gameObject.name = "ActionDoTweenRot";
    }
}
