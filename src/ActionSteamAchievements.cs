/*
 * Sequence step that unlocks the Steam achievement named by achievementsKey and stores stats. It
 * does this only when SteamManager reports it is initialized; otherwise it does nothing and the
 * sequence continues.
 */
using UnityEngine;

public class ActionSteamAchievements : AIAction
{
    public string achievementsKey;

    string[] varList = new string[] { "GameStart", "EndingType00", "EndingType01", "EndingType02", "EndingType03", "EndingType04" , "EndingType05", "EndingType06", "EndingType07", "CameraShot", "BreadGirl" };

    public override bool Exec(AIActionManager manager)
    {
        if (SteamManager.Initialized)
        {
            Steamworks.SteamUserStats.SetAchievement(achievementsKey);
            Steamworks.SteamUserStats.StoreStats();
        }
        return true;
    }

    public override void Rename()
    {
        // The key is appended to the object name.
        gameObject.name = "ActionSteam_" + achievementsKey;
    }
}
