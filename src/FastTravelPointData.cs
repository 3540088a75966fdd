/*
 * Moves the player to this object's position when FastTravel is called, and does nothing if no
 * PlayerStateManager instance exists.
 */
using DunGen;
using UnityEngine;

public class FastTravelPointData : MonoBehaviour
{
    public void FastTravel()
    {
        if (SingletonMonoBehaviour<PlayerStateManager>.Instance != null)
        {
            SingletonMonoBehaviour<PlayerStateManager>.Instance.player.transform.position = transform.position;
        }
    }
}
