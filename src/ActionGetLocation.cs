/*
 * Picks one unlocked data set at random and applies it to the manager. If the pick is null,
 * nothing is applied.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class ActionGetLocation : AIAction
{
    public List<AIActionDataSet> locationList;
    public override bool Exec(AIActionManager manager)
    {
        var res = locationList.Where(x => !x.isLock).RandomAt();
        if(res != null)
        {
            res.SetData(manager, true);
        }
        return true;
    }
}
