/*
 * Resets all Steam stats and achievements for the user, then requests the current stats again.
 */
using UnityEngine;
using Steamworks;

public class SteamAchievementsDelete : MonoBehaviour
{
    public void DeleteAchievements()
    {
        ///実績だけじゃなく統計もリセットするかを指定可能。このプロジェクトだとイベントの履歴なので、
        ///実績を全てリセットしたら履歴も削除したほうがいい。
        SteamUserStats.ResetAllStats(true);
        SteamUserStats.RequestCurrentStats();
        Debug.Log("[Steam]実績を削除");
    }

}
