/*
 * Picks one data set from the list at random and applies it to the running manager through SetData
 * with true.
 */
using System.Collections.Generic;
using UnityEngine;
public class ActionSetRandomActionDataSet : AIAction
{
    public List<AIActionDataSet> dataSet;
    private void Awake()
    {
        isAsync = false;
    }
    public override bool Exec(AIActionManager manager)
    {
        dataSet.RandomAt().SetData(manager, true);
        return true;
    }

    public override void Rename()
    {
        this.gameObject.name = "ActionSetRandomActionDataSet";
    }

}
