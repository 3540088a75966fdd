/*
 * Turns a transform to face a point over time and waits until it is done. The turned object is the
 * manager's target unless a custom target is enabled and assigned. The coroutine polls a flag set
 * by the tween's completion callback, and that callback also unparents the manager's transform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ActionDoLookAt : AIAction
{
    public Transform lookTarget;
    public bool customTargetEnabled;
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
        tmpManager = null;
        isComplate = false;
        tmpManager = manager;
        if (sq != null) sq.Kill();

        Transform work = manager.target.transform;
        if (customTargetEnabled && customTarget != null)
        {
            work = customTarget;
        }
        // The look point is read once here, so a lookTarget that moves during the tween is not
        // followed.
        var lookPos = lookTarget.transform.position;
        sq = DOTween.Sequence();
        // A look-at tween takes no RotateMode, so mode is not passed.
        sq.Append(work.DOLookAt(lookPos, moveTime).SetEase(ease));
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
        this.gameObject.name = "ActionDoLookAt";
    }
}
