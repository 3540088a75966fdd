/*
 * Behaviour-tree condition comparing the current schedule's ID with checkID, succeeding only on
 * equality.
 */
using Animancer;
using SensorToolkit;
using BehaviorDesigner.Runtime.Tasks;
using DG.Tweening;
using DunGen;
using UnityEngine;
using UniRx;
using BehaviorDesigner.Runtime;

//スケジュールの種類IDを判定する
public class ScheduleTypeCheck : Conditional
{
    public int checkID;

    public override void OnStart()    {
    }

    public override TaskStatus OnUpdate()    {
        // Queried each tick, so a schedule change is seen on the next update.
        var scheduleID = ScheduleManager.Instance.GetCurrentSchedule().scheduleID;

        //成功
        if (scheduleID == checkID)
            return TaskStatus.Success;
        else
            return TaskStatus.Failure;
    }
}
