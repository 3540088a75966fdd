using Animancer;
using Animancer.FSM;
using InfimaGames.LowPolyShooterPack;
using RootMotion.FinalIK;
using SensorToolkit;
using BehaviorDesigner.Runtime.Tasks;
using DG.Tweening;
using DunGen;
using UnityEngine;
using UniRx;
using BehaviorDesigner.Runtime;
using HighlightPlus;
using UnityEngine.Animations;
using static UnityEngine.SystemInfo;

/// <summary>
/// Copies the player from PlayerStateManager into the shared variable for later checks. Always
/// succeeds, even if that player is null.
/// </summary>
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
