/*
 * Asynchronous step that holds the sequence for timeSec seconds before the manager moves on;
 * WaitForSeconds follows Time.timeScale.
 */
using UnityEngine;
using System.Collections;

public class ActionWait : AIAction
{
    public float timeSec;

    
    void Awake()
    {
        isAsync = true;
    }

    public override IEnumerator ExecAsync(AIActionManager manager)
    {
        yield return new WaitForSeconds(timeSec);
    }

    public override void Rename()
    {
        gameObject.name = "ActionWait";
    }
}
