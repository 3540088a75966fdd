/*
 * Hiding spot the player can enter. It holds the points, door, colliders and clips that describe
 * it, and through Exec it passes itself to PlayerStateManager.EnterHideArea.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using EasySelect;
using SensorToolkit;
using UniRx;
using UnityEngine;
using UnityEngine.Events;

public class HideObject : MAPlaySE
{
    
    public SelectorObject selectorObject;
    
    public Transform hidePoint;
    public Transform exitPoint;

    public float moveTime = 0.5f;

    public List<Collider> colliderObjects;

    public SimpleDoorObject simpleDoor;

    public GameObject enemyFoundMovePoint;
    public AnimationClip enemyFoundAnim;
    public AnimationClip enemyOpenAnim;

    public BlendShapeDataList shapeData;


    public bool isEnemyFound = false;

    public void Exec()
    {
        // Entering is allowed only from the NOMAL player state, so a second use while hiding
        // does nothing.
        if (SingletonMonoBehaviour<PlayerStateManager>.Instance.state == PlayerStateManager.PLAYER_STATE.NOMAL)
        {
            SingletonMonoBehaviour<PlayerStateManager>.Instance.EnterHideArea(this);
        }
    }

}
