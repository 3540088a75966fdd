/*
 * Holds references to the current enemy and its map position tracker, and answers whether the
 * player is outside the enemy's reach.
 */
using UnityEngine;
using DunGen;
using DG.Tweening;
using BehaviorDesigner.Runtime;
using static EnemyBase;
using BehaviorDesigner.Runtime.Tasks;

public class EnemyManager : SingletonMonoBehaviour<EnemyManager>
{

    public EnemyBase enemy;
    public DungenCharacter enemyChecker;


 
    public EnemyHideEvent hideEvent;

    public void Start()
    {

    }

    /// <summary>
    /// Returns true when the player's map checker reports, through IsWithNear, that the enemy's
    /// checker is not within roomDistance.
    /// </summary>
    public bool PlayerWithRangeGetAwayIs(int roomDistance)
    {
        if (!SingletonMonoBehaviour<PlayerStateManager>.Instance.mapChecker.IsWithNear(enemyChecker, roomDistance))
        {
            return true;
        }
        return false;
    }
}
