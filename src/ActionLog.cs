/*
 * Writes the configured text to the Unity console; the default text is empty.
 */
using UnityEngine;

public class ActionLog : AIAction
{
    public string log = "";

    public override bool Exec(AIActionManager manager)
    {
        Debug.Log(log);
        return true;
    }


    public override void Rename()
    {
        this.gameObject.name = "ActionLog";
    }
}
