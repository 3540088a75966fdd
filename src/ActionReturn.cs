/*
 * Performs no work; Exec only returns true.
 */
using UnityEngine;

public class ActionReturn : AIAction
{
    public override bool Exec(AIActionManager manager)
    {
        return true;
    }
}
