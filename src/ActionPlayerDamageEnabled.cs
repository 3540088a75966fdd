/*
 * Turns the player's damage intake on or off through PlayerStateManager. When no player manager
 * exists, the step does nothing.
 */
using UnityEngine;

public class ActionPlayerDamageEnabled : AIAction
{
    public bool damageEnabled = true;

    public override bool Exec(AIActionManager manager)
    {
        if (SingletonMonoBehaviour<PlayerStateManager>.Instance != null)
        {
            SingletonMonoBehaviour<PlayerStateManager>.Instance.life.damageEnabled = damageEnabled;
        }

        return true;
    }

    public override void Rename()
    {
        this.gameObject.name = "ActionPlayerDamageEnabled";
    }
}
