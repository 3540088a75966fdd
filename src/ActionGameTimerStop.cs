/*
 * Stops the global GameTimer when an instance exists; otherwise it skips silently and still
 * returns true.
 */
using UnityEngine;

public class ActionGameTimerStop : AIAction
{
    public override bool Exec(AIActionManager manager)
    {
        if (SingletonMonoBehaviour<GameTimer>.Instance != null)
        {
            SingletonMonoBehaviour<GameTimer>.Instance.StopTimer();
        }
        return true;
    }
}
