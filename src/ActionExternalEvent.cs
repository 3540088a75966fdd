/*
 * Blocks its action chain until outside code sets the public isComplate flag to true. ExecAsync
 * clears the flag first, so each run waits afresh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActionExternalEvent : AIAction
{
    public bool isComplate;
    private void Awake()
    {
        isAsync = true;
        isComplate = false;
    }

    public override IEnumerator ExecAsync(AIActionManager manager)
    {
        isComplate = false;
        while (!isComplate) yield return null;

    }


    public override void Rename()
    {
        this.gameObject.name = "ActionExternalEvent";
    }
}
