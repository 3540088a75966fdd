/*
 * Asset for one mission: an ID and a localization key, plus a DebugText helper that stores the
 * key's current translation in debugText for inspection.
 */
using I2.Loc;
using EasySelect;
using UnityEngine;

[CreateAssetMenu(menuName = "LLSD/MissionData", fileName = "MissionData")]
public class MissionData : ScriptableObject
{
    public void DebugText()
    {
        debugText = SingletonMonoBehaviour<EasySelectLangManagerBase>.Instance.GetTranslation(missionTextKey);
    }

    public int missionDataID;
    [TermsPopup("MISSION")]
    public string missionTextKey;
    public string debugText;
}
