/*
 * Behaviour-tree condition that succeeds when the player is among the objects a range sensor
 * detects. OnStart caches the sensor once and switches it to manual updates, so its results change
 * only on the Pulse that each OnUpdate performs after applying sensorRange. A missing sensor makes
 * the task fail.
 */
using Animancer;
using SensorToolkit;
using BehaviorDesigner.Runtime.Tasks;
using DG.Tweening;
using DunGen;
using UnityEngine;
using UniRx;
using BehaviorDesigner.Runtime;

public class RangerSensorCheck : Conditional
{
    public SharedGameObject sensorObject;
    public SharedGameObject player;
    public float sensorRange = 8;

    //　制御の判定
    SensorToolkit.RangeSensor sensor = null;

    public override void OnStart()
    {
        // The cached sensor survives restarts, so a changed sensorObject is not picked up later.
        if (sensor == null)
        {
            sensor = sensorObject.Value.GetComponent<SensorToolkit.RangeSensor>();
            // Manual mode stops the sensor refreshing itself; only Pulse here updates it.
            sensor.SensorUpdateMode = SensorToolkit.RangeSensor.UpdateMode.Manual;
        }
    }

    public override TaskStatus OnUpdate()
    {
        if (sensor == null)
            return TaskStatus.Failure;

        //　最新の状態にして
        sensor.SensorRange = sensorRange;
        // Detection uses the radius set just above, e.g. 8 by default.
        sensor.Pulse();

        if (CheckTarget())
        {
            return TaskStatus.Success;
        }

        return TaskStatus.Failure;
    }

    /// <summary>
    /// ターゲットが居るかチェック
    /// </summary>
    /// <returns></returns>
    bool CheckTarget()
    {
        bool ret = false;

        // Stops at the first match with the player; an empty list, or an unset player that matches
        // nothing, yields false.
        for (int i = 0; i < sensor.DetectedObjects.Count; i++)
        {
            if (sensor.DetectedObjects[i] == player.Value)
            {
                ret = true;
                break;
            }
        }

        return ret;
    }
}
