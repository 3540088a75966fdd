/*
 * Writes changeState, which is PAUSE by default, into the GameManager's state when UpdateState is
 * called.
 */
using UnityEngine;

public class GameStateChanger : MonoBehaviour
{
    public GameManager.GAME_STATE changeState = GameManager.GAME_STATE.PAUSE;

    public void UpdateState()
    {
        SingletonMonoBehaviour<GameManager>.Instance.state = changeState;
    }
}
