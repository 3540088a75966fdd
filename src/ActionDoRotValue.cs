/*
 * Rotates a transform to fixed Euler angles, in local or world space, and waits for the tween to
 * finish. As with the other tween actions, a completion callback sets the polled flag and
 * unparents the manager's transform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ActionDoRotValue : AIAction
{
    public Vector3 value;
    public bool customTargetEnabled;
    public bool targetPlayer;
    public Transform customTarget;
    public float moveTime;
    /// <summary>
    /// FastBeyond360 lets the angles exceed a full turn, so a value of (0, 720, 0) spins the object
    /// twice around Y instead of leaving it where it started.
    /// </summary>
    public RotateMode mode = RotateMode.FastBeyond360;
    public bool isLocalMode;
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
        if (sq != null) sq.Kill();

        Transform work = manager.target.transform;
        if (customTargetEnabled && customTarget != null)
        {
            work = customTarget;
        }

        sq = DOTween.Sequence();
        // Local mode rotates relative to the parent, while world mode uses absolute angles.
        if(isLocalMode)
        {
            sq.Append(work.DOLocalRotate(value, moveTime, mode).SetEase(ease));
        }
        else
        {
            sq.Append(work.DORotate(value, moveTime, mode).SetEase(ease));
        }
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
        this.gameObject.name = "ActionDoRotValue";
    }
}
