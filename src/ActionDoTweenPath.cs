/*
 * Parents the manager under a DOTweenPath component and zeroes its local position and rotation so
 * it rides the path exactly. It then restarts that path's tween and waits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ActionDoTweenPath : AIAction
{
    public DOTweenPath dtpath;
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
        manager.transform.parent = dtpath.transform;
        manager.transform.localPosition = Vector3.zero;
        manager.transform.localEulerAngles = Vector3.zero;
        tmpManager = manager;
        dtpath.DORestart();
        while (!isComplate) yield return null;
        

    }



    /// <summary>
    /// Nothing in this class calls this method, so the wait ends only when it is invoked from
    /// elsewhere, and it then unparents the manager.
    /// </summary>
    public void TweenComplate()
    {
        isComplate = true;
        if(tmpManager != null)
        {
            tmpManager.transform.parent = null;
        }
    }

    public void GetPathData()
    {
    }

    public override void Rename()
    {
        this.gameObject.name = "ActionDoTweenPath";
    }
}
