/*
 * Listens on the global MessageBroker for detection messages and, when a message has a target and
 * the base class allows events, plays the sensing voice and writes the target and look clip into
 * the behavior tree variables DetectionPoint and AnimLook.
 */
using SensorToolkit;
using UnityEngine;

using UniRx;
using UniRx.Triggers;
using BehaviorDesigner.Runtime;

//
//センサーイベント
//
public class EnemyDetectionSensorEvent : EnemyEventBase
{
    public BehaviorTree ai;     //AI

    public RangeSensor sensor;  //レンジセンサー

    // Use this for initialization
    void Start()
    {
        MessageBroker.Default.Receive<DetectionSenderData>()
            .Where(x => x.target != null)
            .Where(x=>IsStateExecutableEvent())
            .Subscribe(x => SetVariableValue(x))
            .AddTo(gameObject);
    }

    /// <summary>
    /// 変数の値設定
    /// </summary>
    /// <param name="dsd"></param>
    private void SetVariableValue(DetectionSenderData dsd)
    {
        if (dsd != null)
        {
            SingletonMonoBehaviour<EnemyVoiceManager>.Instance.SensingEvent();
            ai.SetVariableValue("DetectionPoint", dsd.target);
            ai.SetVariableValue("AnimLook", dsd.lookAnimClip);
        }
    }
}
