/*
 * Switches a Rigidbody between kinematic and physics-driven by copying the isKinematic setting
 * onto it.
 */
using UnityEngine;

public class ActionRigidBody : AIAction
{
    public Rigidbody rig;
    public bool isKinematic;
    public override bool Exec(AIActionManager manager)
    {
        rig.isKinematic = isKinematic;
        return true;
    }

    public override void Rename()
    {
        this.gameObject.name = "ActionRigidBody";
    }
}
