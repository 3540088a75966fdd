/*
 * Forwards one call to MissionManager; any bridgeType other than SHOW clears the labels and
 * ignores missionID.
 */
using UnityEngine;

public class MissionManagerBridge : MonoBehaviour
{

    public enum TYPE 
    {
        SHOW,
        RESET
    }

    public TYPE bridgeType;
    public int missionID;

    public void ShowMission()
    {
        if(bridgeType == TYPE.SHOW)
        {
            MissionManager.Instance.ShowMission(missionID);
        }
        else
        {
            MissionManager.Instance.ResetTextList();
        }
    }
}
