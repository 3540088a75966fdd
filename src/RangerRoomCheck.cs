using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// RangerRoomCheck.cs
/// プレイヤーとの距離
/// </summary>
public class RangerRoomCheck : Conditional
{
    /// <summary>
    /// 判定する距離
    /// </summary>
	public int range = 2;

    public SharedDungenCharacter dchara;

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
        // The map checker decides what range means for dchara. This task only passes range through
        // and turns the result into Success or Failure.
        if(SingletonMonoBehaviour<PlayerStateManager>.Instance.mapChecker.IsWithNear(dchara.Value, range) == true)
        {
            return TaskStatus.Success;
        }

        return TaskStatus.Failure;
    }
}
