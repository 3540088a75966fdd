/*
 * Records which ending to use by writing endingID into the EndingIDManager instance, if one
 * exists. Rename appends the ID to the object's name.
 */
using UnityEngine;
public class ActionSetEndingID : AIAction
{
    public int endingID;
    public override bool Exec(AIActionManager manager)
    {
        if(EndingIDManager.Instance != null)
        {
            EndingIDManager.Instance.endingID = endingID;
        }

        return true;
    }

    public override void Rename()
    {
        this.gameObject.name = "ActionSetEndingID_" + endingID;
    }
}
