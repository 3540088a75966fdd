/*
 * Asset pairing a trap prefab with its creation clip and info text.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "LLSD/TrapData", fileName = "TrapData")]
public class TrapData : ScriptableObject
{

    public AnimationClip trapCreateAnim;

    public EnemyTrapObject trapPrefab;

    public string trapInfo;

}
