/*
 * Behaviour-tree action that publishes a detection message naming the shared target and succeeds
 * in one tick.
 */
using Animancer;
using SensorToolkit;
using BehaviorDesigner.Runtime.Tasks;
using DG.Tweening;
using DunGen;
using UnityEngine;
using UniRx;
using BehaviorDesigner.Runtime;

public class SendDetectionAction : Action
{
    public SharedGameObject tetectionTarget;

    public override void OnStart()
    {
    }

    public override TaskStatus OnUpdate()
    {
        //　検出したゲームオブジェクト
        DetectionSenderData dt = new DetectionSenderData();
        dt.target = tetectionTarget.Value;
        MessageBroker.Default.Publish(dt);

        // Succeeds even when the target is unset.
        return TaskStatus.Success;
    }
}
