/*
 * Behaviour-tree action that calls the named method on the shared target GameObject through
 * Unity's SendMessage and always succeeds.
 */
using Animancer;
using SensorToolkit;
using BehaviorDesigner.Runtime.Tasks;
using DG.Tweening;
using DunGen;
using UnityEngine;
using UniRx;
using BehaviorDesigner.Runtime;

public class SendMessageAction : Action
{
    public SharedGameObject sendMessageTarget;
    public string functionName;

    public override void OnStart()
    {
    }

    public override TaskStatus OnUpdate()
    {
        // An unset variable or empty value skips the call without failing the task.
        if (sendMessageTarget != null)
        {
            if (sendMessageTarget.Value != null)
            {

                // DontRequireReceiver means a missing method on the target raises no error.
                sendMessageTarget.Value.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
            }
        }

        return TaskStatus.Success;
    }
}
