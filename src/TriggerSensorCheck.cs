/*
 * Behaviour-tree condition that succeeds when the player is among a trigger sensor's detected
 * objects. OnStart caches the sensor once and sets its line-of-sight updates to manual; each
 * OnUpdate pulses it and scans the results for the player. A missing sensor makes the task fail.
 */
using Animancer;
using SensorToolkit;
using BehaviorDesigner.Runtime.Tasks;
using DG.Tweening;
using DunGen;
using UnityEngine;
using UniRx;
using BehaviorDesigner.Runtime;

public class TriggerSensorCheck : Conditional
{
    public SharedGameObject sensorObject;
    public SharedGameObject player;

    //　制御の判定
    SensorToolkit.TriggerSensor sensor = null;

    public override void OnStart()
    {
        if (sensor == null)
        {
            sensor = sensorObject.Value.GetComponent<SensorToolkit.TriggerSensor>();
            // Line-of-sight checks then run only when Pulse is called below.
            sensor.LineOfSightUpdateMode = SensorToolkit.TriggerSensor.UpdateMode.Manual;
        }
    }

    public override TaskStatus OnUpdate()
    {
        if (sensor == null)
            return TaskStatus.Failure;

        //　最新の状態にして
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

        // Stops at the first match with the player; an empty list yields false.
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
