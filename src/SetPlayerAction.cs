/*
 * Behaviour-tree action that copies the current player from PlayerStateManager into a shared
 * variable, succeeding in one tick.
 */
using Animancer;
using SensorToolkit;
using BehaviorDesigner.Runtime.Tasks;
using DG.Tweening;
using DunGen;
using UnityEngine;
using UniRx;
using BehaviorDesigner.Runtime;

public class SetPlayerAction : Action
{
    //　プレイヤー
    public SharedGameObject player;

    public override void OnStart()
    {
    }

    public override TaskStatus OnUpdate()
    {
        //　プレイヤーをセットして
        player.Value = PlayerStateManager.Instance.player;

        return TaskStatus.Success;
    }
}
