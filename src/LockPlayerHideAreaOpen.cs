/*
 * If the player is in a hide area, this calls HideAreaEnemyOpen on PlayerStateManager and stores
 * that area's open animation in a shared variable; otherwise it fails and changes nothing.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// LockPlayerHideAreaOpen.cs
/// プレイヤー隠れ箇所情報参照
/// </summary>
public class LockPlayerHideAreaOpen : Action
{
    /// <summary>
    /// 隠れ場所に行くポイント
    /// </summary>
    public SharedGameObject foundPoint;

    /// <summary>
    /// 隠れ場所に行って探した時のアニメ
    /// </summary>
    public SharedAnimClip openAnim;

    public override void OnStart()
    {
        
    }

    public override TaskStatus OnUpdate()
    {
        if (SingletonMonoBehaviour<PlayerStateManager>.Instance.GetCurrentHidearea() != null)
        {
            SingletonMonoBehaviour<PlayerStateManager>.Instance.HideAreaEnemyOpen();

            // Unlike LockPlayerHideArea, this copies only the animation and leaves foundPoint as
            // it is.
            openAnim.Value = SingletonMonoBehaviour<PlayerStateManager>.Instance.GetCurrentHidearea().enemyOpenAnim;

            return TaskStatus.Success;
        }

        return TaskStatus.Failure;
    }
}
