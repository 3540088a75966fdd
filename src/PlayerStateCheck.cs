using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// PlayerStateCheck.cs
/// プレイヤーステート判定
/// </summary>
public class PlayerStateCheck : Conditional
{
    /// <summary>
    /// チェックするステート
    /// </summary>
	public PlayerStateManager.PLAYER_STATE state = PlayerStateManager.PLAYER_STATE.HIDE;

    /// <summary>
    /// 初期処理
    /// </summary>
    public override void OnStart()
    {
        
    }

    /// <summary>
    /// 更新処理
    /// </summary>
    /// <returns></returns>
    public override TaskStatus OnUpdate()
    {
        // Succeeds only on an exact match with the chosen player state, which defaults to HIDE. It
        // is checked again on every tick.
        if(SingletonMonoBehaviour<PlayerStateManager>.Instance.state == state)
        {
            return TaskStatus.Success;
        }

        return TaskStatus.Failure;
    }
}
