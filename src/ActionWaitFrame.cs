/*
 * Asynchronous step that holds the sequence for waitFrame frames through a UniRx frame delay
 * turned into a coroutine yield instruction.
 */
using UnityEngine;
using System.Collections;
using UniRx;

public class ActionWaitFrame : AIAction
{
    public int waitFrame;

    
    void Awake()
    {
        isAsync = true;
    }

    public override IEnumerator ExecAsync(AIActionManager manager)
    {
        yield return Observable.Return(0).DelayFrame(waitFrame).FirstOrDefault().ToYieldInstruction();
    }

    public override void Rename()
    {
        gameObject.name = "ActionWait";
    }
}
