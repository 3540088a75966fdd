/*
 * If the player is in a hide area, this locks that area for the enemy through PlayerStateManager
 * and copies its found move point, found animation and expression data into shared variables;
 * otherwise it fails and changes nothing.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// LockPlayerHideArea.cs
/// プレイヤー隠れ箇所情報参照
/// </summary>
public class LockPlayerHideArea : Action
{
    /// <summary>
    /// 隠れ場所に行くポイント
    /// </summary>
    public SharedGameObject foundPoint;
    
    /// <summary>
    /// 隠れ場所に到着したら開始するアニメ
    /// </summary>
    public SharedAnimClip foundAnim;

    /// <summary>
    /// 表情
    /// </summary>
    public SharedBlendShapeDataList shapeData;

    public override void OnStart()
    {
        
    }

    public override TaskStatus OnUpdate()
    {
        if(SingletonMonoBehaviour<PlayerStateManager>.Instance.GetCurrentHidearea() != null)
        {
            SingletonMonoBehaviour<PlayerStateManager>.Instance.HideAreaEnemyLock();

            // GetCurrentHidearea is called again for each field, so all three values come from
            // whatever it returns at this moment.
            foundPoint.Value = SingletonMonoBehaviour<PlayerStateManager>.Instance.GetCurrentHidearea().enemyFoundMovePoint;
            foundAnim.Value = SingletonMonoBehaviour<PlayerStateManager>.Instance.GetCurrentHidearea().enemyFoundAnim;
            shapeData.Value = SingletonMonoBehaviour<PlayerStateManager>.Instance.GetCurrentHidearea().shapeData;

            return TaskStatus.Success;
        }

        return TaskStatus.Failure;
    }
}
