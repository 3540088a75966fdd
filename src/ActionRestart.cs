/*
 * Restarts the assigned manager from ID 0 by stopping it, rewinding it, then playing it. The
 * runner argument is not used.
 */
using UnityEngine;

public class ActionRestart : AIAction
{
    public AIActionManager manager;

    public override bool Exec(AIActionManager runner)
    {
        manager.Stop();
        manager.currentID = 0;
        manager.Play();
        return true;
    }

    public override void Rename()
    {
        this.gameObject.name = "ActionRestart";
    }
}
