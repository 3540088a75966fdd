/*
 * Reparents a transform under another and places it there, or detaches it when resetParent is set.
 */
using UnityEngine;

public class ActionSetParent : AIAction
{
    public Transform target;
    public Transform parent;
    public Vector3 postion;
    public Vector3 rotation;
    public bool resetParent;
    public override bool Exec(AIActionManager manager)
    {
        if(!resetParent)
        {
            target.transform.parent = parent;
            target.transform.parent = parent;
            // Position and rotation are set after parenting, so they act as offsets in the new
            // parent's space.
            target.transform.localPosition = postion;
            target.transform.localEulerAngles = rotation;
        }
        else
        {
            target.transform.parent = null;
        }

        return true;
    }

    public override void Rename()
    {
        this.gameObject.name = "ActionSetParent";
    }
}
