/*
 * Every frame while the assigned manager is in PLAY, checks the Rewired button named by stopKey
 * for player 0 and, when pressed, cancels the manager, which stops its current action and fires
 * its stop event.
 */
using UnityEngine;
using UniRx;
using UniRx.Triggers;
using Rewired;
public class ActionManagerStopInput : MonoBehaviour
{
    /// <summary>強制停止させたいマネージャー</summary>
    public AIActionManager manager;
    /// <summary>入力素</summary>
    public string stopKey = "Enter";

    private Rewired.Player _player;

    // Use this for initialization
    void Start()
    {
        // The player is fetched once in Start.
        _player = ReInput.players.GetPlayer(0);

        // update 
        this.UpdateAsObservable()
            .Where(x => manager.actionState == AIActionManager.STATE.PLAY)
            .Where(x => _player.GetButtonDown(stopKey))
            .Subscribe(x => {
                manager.Cansel();
            }).AddTo(gameObject);
    }

}
