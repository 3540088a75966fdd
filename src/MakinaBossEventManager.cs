/*
 * BattleStart raises the battle wall, applies the battle schedule, turns off schedule updates and
 * fast travel, and broadcasts MakinaBossEventData, which ZintaimokeiAI listens for to destroy
 * itself.
 */
using UnityEngine;
using UniRx;

public class MakinaBossEventManager : SingletonMonoBehaviour<MakinaBossEventManager>
{
    public bool isBattle;
    public ScheduleData battleScheduleData;
    public GameObject battleWall;

    void Start()
    {
    }

    public void BattleStart()
    {
        battleWall.SetActive(true);
        ScheduleManager.Instance.SetSchedule(battleScheduleData, true);
        ScheduleManager.Instance.onEnabled = false;
        MakinaBossEventData data = new MakinaBossEventData();
        MessageBroker.Default.Publish(data);
        FastTravelView.Instance.isEnabled = false;
    }
}
