/*
 * Synchronous sequence step that sets the world position and rotation of the PlayerStateManager's
 * player transform to those of warpPoint.
 */
using UnityEngine;
/*
 * ワールド操作系アクション
 * カメラ操作やアバター操作などのワールド全体へ影響を及ぼすアクション
 * */
public class ActionWarpPlayer : AIAction
{
    public Transform warpPoint;

    public override bool Exec(AIActionManager manager)
    {
        SingletonMonoBehaviour<PlayerStateManager>.Instance.player.transform.position = warpPoint.position;
        SingletonMonoBehaviour<PlayerStateManager>.Instance.player.transform.rotation = warpPoint.rotation;
        return true;
    }

    public override void Rename()
    {
        gameObject.name = "ActionPlayerWarp";
    }
}
