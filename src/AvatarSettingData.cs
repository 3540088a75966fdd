/*
 * Asset holding a list of AvatarData. Clone creates a new asset and a new list filled with each
 * entry's own Clone, so the copy's list is independent of this one.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "LLSD/AvatarSettingData", fileName = "AvatarSettingData")]
public class AvatarSettingData : ScriptableObject
{
    public List<AvatarData> data;
    public AvatarSettingData Clone()
    {
        AvatarSettingData a = CreateInstance<AvatarSettingData>();
        a.data = new List<AvatarData>();
        
        for(int i = 0; i < data.Count; i++)
        {
            a.data.Add(data[i].Clone());
        }

        return a;
    }
}
