/*
 * Instantly turns the manager's target to face another object, on the horizontal plane only.
 */
using UnityEngine;

public class ActionLookAt : AIAction
{
    public GameObject target;
    public override bool Exec(AIActionManager manager)
    {
        Vector3 look = target.gameObject.transform.position - manager.target.transform.position;
        // Zeroing y keeps the turn level.
        look.y = 0;
        manager.target.transform.rotation = Quaternion.LookRotation(look, Vector3.up);
        return true;
    }
    public override void Rename()
    {
        this.gameObject.name = "ActionLookAt";
    }
}
