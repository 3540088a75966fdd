/*
 * Scales a transform to moveScale over moveTime and waits. The manager's target is scaled unless a
 * custom target is enabled and set. The tween's completion callback sets the polled flag and
 * detaches the manager's transform from its parent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ActionDoScale : AIAction
{
    public Vector3 moveScale;
    public bool customTargetEnabled;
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
        
        tmpManager = null;
        isComplate = false;
        tmpManager = manager;
        // Killing the previous sequence first keeps an earlier, unfinished scale tween from
        // overriding this one.
        if (sq != null) sq.Kill();

        Transform work = manager.target.transform;
        if (customTargetEnabled && customTarget != null)
        {
            work = customTarget;
        }

        sq = DOTween.Sequence();
        sq.Append(work.DOScale(moveScale, moveTime).SetEase(ease));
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
        this.gameObject.name = "ActionDoTweenScale";
    }
}
