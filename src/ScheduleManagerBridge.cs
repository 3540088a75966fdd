/*
 * Exposes ScheduleManager.Instance.RestartSchedule as a method on a scene component.
 */
using UnityEngine;

public class ScheduleManagerBridge : MonoBehaviour
{
    public void RestartSchedule() {
        ScheduleManager.Instance.RestartSchedule();
    }
}
