/*
 * Asset holding a list of dungeon seeds; DungenCreateCheck draws from it at random.
 */
using System.Collections.Generic;
using UnityEngine;


[CreateAssetMenu(menuName = "LLSD/DungenSeedList", fileName = "DungenSeedList")]
public class DungenSeedList : ScriptableObject
{
    public List<int> seedList;
}
