/*
 * Forwards its showCursor setting to the player's cursor manager whenever UpdateState is called.
 */
using UnityEngine;

public class CursorStateChanger : MonoBehaviour
{
    public bool showCursor = false;

    public void UpdateState()
    {
        SingletonMonoBehaviour<PlayerStateManager>.Instance.cursorManager.UpdateCursor(showCursor);
    }
}
