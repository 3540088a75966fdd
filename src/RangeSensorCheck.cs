/*
 * Behaviour-tree condition that succeeds when the target's range sensor detects anything within
 * the configured range. It fetches the sensor at each task start, then per tick applies the range
 * and pulses.
 */
using Animancer;
using SensorToolkit;
using BehaviorDesigner.Runtime.Tasks;
using DG.Tweening;
using DunGen;
using UnityEngine;
using UniRx;
using BehaviorDesigner.Runtime;

public class RangeSensorCheck : Conditional
{
    public SharedGameObject target;
    public float range = 15;

    //　制御の判定
    SensorToolkit.RangeSensor sensor = null;

    public override void OnStart()    {
        // A target without a RangeSensor gives null, and every update then fails.
        sensor = target.Value.GetComponent<SensorToolkit.RangeSensor>();
    }

    public override TaskStatus OnUpdate()    {
        if (sensor == null)
            return TaskStatus.Failure;

        //　最新の状態にして
        sensor.SensorRange = range;
        // Pulsing refreshes DetectedObjects immediately so the count reflects the range just set.
        sensor.Pulse();

        // Any detected object counts, not a particular one.
        if (sensor.DetectedObjects.Count > 0)
        {
            return TaskStatus.Success;
        }

        return TaskStatus.Failure;
    }
}
