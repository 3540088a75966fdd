/*
 * Marks a warp point inside a room. Each point registers itself with the WayPointManager in Start,
 * and the manager finds points inside tiles and calls EnemyWarp to move an enemy onto this
 * object's position.
 */
using DunGen;
using UnityEngine;
using UnityEngine.Serialization;

public class WayPointData : MonoBehaviour
{
    public string roomName;

    // Start is called before the first frame update
    private void Start()
    {
        SingletonMonoBehaviour<WayPointManager>.Instance.AddData(this);
    }

    //waypointの位置にtransform.positionを設定
    public void EnemyWarp(GameObject enemy)
    {
        enemy.transform.position = transform.position;
    }

    private void DebugPlayerWarp()
    {
        // The debug warp moves the player the same way and skips when no PlayerStateManager
        // exists.
        if (SingletonMonoBehaviour<PlayerStateManager>.Instance != null)
        {
            SingletonMonoBehaviour<PlayerStateManager>.Instance.player.transform.position = transform.position;
        }
    }
}
