// Stand-in for Steamworks.NET's SteamUserStats (Steamworks): no Steam client; achievements are
// kept in memory (cleared on EngineLoop.OnReset). GetAchievement reads them back.
using System.Collections.Generic;
using UnityEngine;

namespace Steamworks
{
    public static class SteamUserStats
    {
        static readonly HashSet<string> achieved = new HashSet<string>();

        static SteamUserStats()
        {
            EngineLoop.OnReset += achieved.Clear;
        }

        /// <summary>
        /// Always returns true and needs no running Steam client or prior RequestCurrentStats,
        /// unlike Steamworks, which returns false until the stats have been received.
        /// </summary>
        public static bool SetAchievement(string pchName)
        {
            achieved.Add(pchName);
            return true;
        }

        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            pbAchieved = achieved.Contains(pchName);
            return true;
        }

        public static bool StoreStats()
        {
            return true;
        }

        public static bool ResetAllStats(bool bAchievementsToo)
        {
            if (bAchievementsToo)
            {
                achieved.Clear();
            }
            return true;
        }

        public static bool RequestCurrentStats()
        {
            return true;
        }
    }
}
