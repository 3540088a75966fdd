/*
 * Conditional that succeeds while PlayerStateManager reports the player as walking and fails
 * otherwise; running is checked separately by PlayerIsRun.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// PlayerIsWalk.cs
/// プレイヤーが歩いてるかどうか
/// </summary>
public class PlayerIsWalk : Conditional
{
    public override void OnStart()
    {
        
    }

    public override TaskStatus OnUpdate()
    {
        if(SingletonMonoBehaviour<PlayerStateManager>.Instance.IsWalk)
        {
            return TaskStatus.Success;
        }

        return TaskStatus.Failure;
    }
}
