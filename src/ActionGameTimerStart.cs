/*
 * Starts the global GameTimer if one exists. With no timer instance it does nothing and still
 * returns true.
 */
using UnityEngine;

public class ActionGameTimerStart : AIAction
{
    public override bool Exec(AIActionManager manager)
    {
        if(SingletonMonoBehaviour<GameTimer>.Instance != null)
        {
            SingletonMonoBehaviour<GameTimer>.Instance.StartTimer();
        }
        return true;
    }
    public override void Rename()
    {
        this.gameObject.name = "GameTimerStart";
    }
}
