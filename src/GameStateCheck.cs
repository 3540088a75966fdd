using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// GameStateCheck.cs
/// ゲームステート判定
/// </summary>
public class GameStateCheck : Conditional
{
    /// <summary>
    /// チェックするステート
    /// </summary>
	public GameManager.GAME_STATE state = GameManager.GAME_STATE.EVENT;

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
        // Succeeds only while the game state equals the chosen state, which defaults to EVENT. It
        // is checked again on every tick.
        if(SingletonMonoBehaviour<GameManager>.Instance.state == state)
        {
            return TaskStatus.Success;
        }

        return TaskStatus.Failure;
    }
}
