/*
 * Applies one assigned data set to the running manager through SetData with true; dataSet must be
 * assigned.
 */
using UnityEngine;

public class ActionSetNextActionDataSet : AIAction
{
    public AIActionDataSet dataSet;
    private void Awake()
    {
        isAsync = false;
    }
    public override bool Exec(AIActionManager manager)
    {
        dataSet.SetData(manager, true);
        return true;
    }

    public override void Rename()
    {
        this.gameObject.name = "ActionSetNextActionDataSet";
    }

}
