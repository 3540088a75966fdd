/*
 * Conditional that succeeds while PlayerStateManager reports the player as running and fails
 * otherwise, checked fresh on each tick.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// PlayerIsRun.cs
/// プレイヤーが走ってるかどうか
/// </summary>
public class PlayerIsRun : Conditional
{
    public override void OnStart()
    {
        
    }

    public override TaskStatus OnUpdate()
    {
        if(SingletonMonoBehaviour<PlayerStateManager>.Instance.IsRun)
        {
            return TaskStatus.Success;
        }

        return TaskStatus.Failure;
    }
}
