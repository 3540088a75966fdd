/*
 * Synchronous sequence step that deactivates GameManager's dungenRoot object and disables the
 * DunGen AdjacentRoomCulling component on the player camera.
 */
using UnityEngine;
using DunGen;

public class ActionYoshikiEndCulling : AIAction
{

    public override bool Exec(AIActionManager manager)
    {
        SingletonMonoBehaviour<GameManager>.Instance.dungenRoot.SetActive(false);
        var culling = SingletonMonoBehaviour<GameManager>.Instance.plyaerCamera.GetComponent<AdjacentRoomCulling>();
        // A camera without the culling component is skipped.
        if (culling != null)
        {
            culling.enabled = false;
        }
        return true;
    }

    public override void Rename()
    {
        gameObject.name = "ActionYoshikiEndCulling";
    }
}
