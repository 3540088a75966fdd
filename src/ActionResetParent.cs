/*
 * Detaches resetTarget from its parent so it sits at the scene root; resetTarget must be assigned.
 */
using UnityEngine;
public class ActionResetParent : AIAction
{
    public Transform resetTarget;
    public override bool Exec(AIActionManager manager)
    {
        resetTarget.transform.parent = null;
        return true;
    }

    public override void Rename()
    {
        this.gameObject.name = "ActionResetParent";
    }
}
