using UnityEngine;

public class PlayerActionStateChange : MonoBehaviour
{
    public bool onStart = true;

    public void UpdateState()
    {
        if (onStart)
        {
            // Actions start only from NOMAL and end only from ACTION, so repeated calls in the
            // wrong state do nothing.
            if (SingletonMonoBehaviour<PlayerStateManager>.Instance.state == PlayerStateManager.PLAYER_STATE.NOMAL) SingletonMonoBehaviour<PlayerStateManager>.Instance.PlayAction();
        }
        else
        {
            if (SingletonMonoBehaviour<PlayerStateManager>.Instance.state == PlayerStateManager.PLAYER_STATE.ACTION)
                SingletonMonoBehaviour<PlayerStateManager>.Instance.EndAction();
        }
    }
}
