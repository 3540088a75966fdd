/*
 * Fades a CanvasGroup's alpha to a set value as a waiting step. ExecAsync builds a one-tween
 * DOTween sequence, and the coroutine yields each frame until the sequence's completion callback
 * sets the done flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ActionDoFade : AIAction
{
    public float value;
    public CanvasGroup customTarget;
    public float fadeTime;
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
        // Kills any sequence left over from an earlier run, so two fades never compete over the
        // same alpha.
        if (sq != null) sq.Kill();
        sq = DOTween.Sequence();
        sq.Append(customTarget.DOFade(value, fadeTime).SetEase(ease));
        sq.OnComplete(TweenComplate);

        while (!isComplate) yield return null;

    }



    public void TweenComplate()
    {
        isComplate = true;
    }

    public override void Rename()
    {
        this.gameObject.name = "ActionDoTweenFade";
    }
}
