/*
 * Moves the enemy away while it stands in a warp room. On every frame while the encounter checker
 * is READY and the event is enabled, WarpAreaManager is asked for a warp point in the current
 * room. If one exists, the counter is reset and RandomWarp(0) relocates the enemy.
 */
using System;
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using EasySelect;
using Animancer;
using UnityEngine.Rendering;
using DunGen;

public class EnemyRoomWarpEvent : EnemyEventBase
{
    public BehaviorDesigner.Runtime.BehaviorTree ai;
    public Transform warpTarget;
    public DungenCharacter dchara;

    public bool skip;
    public EnemyEncounterChecker encounter;
    // Start is called before the first frame update
    public void Start()
    {
        this.UpdateAsObservable()
            .Where(x => encounter.state == EnemyEncounterChecker.ENCOUNTER_STATE.READY)
            .Where(x => isEnabled)
            .Subscribe(x => {
                WarpAreaObject warp = SingletonMonoBehaviour<WarpAreaManager>.Instance.GetWarpPointCurrentRoom();
                if (warp != null)
                {
                    // skip alternates, so on two consecutive matching frames only the first warps
                    // and the second just clears the flag.
                    if (skip)
                    {
                        skip = false;
                        return;
                    }
                    encounter.ResetCounter();
                    skip = true;
                    SingletonMonoBehaviour<WayPointManager>.Instance.RandomWarp(0);
                }
            }).AddTo(gameObject);
    }
}
