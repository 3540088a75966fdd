/*
 * Every frame while the game is in PLAY state, checks whether player 0 pressed the button named
 * keyCode. Each press toggles lifeWindow, showing it with the current life or hiding it if open.
 */
using UnityEngine;
using UniRx;
using UniRx.Triggers;
using DG.Tweening;
using Rewired;

public class DamageWindowViewInput : MonoBehaviour
{
	private Player 			_pl;
	public string			keyCode		= "";
	public PlayerUninstallerWindow	lifeWindow;

	void Start()
	{
		_pl							= ReInput.players.GetPlayer(0);
		this.UpdateAsObservable()
		.Where(x => GameManager.Instance.state == GameManager.GAME_STATE.PLAY)
		.Where(x => _pl.GetButtonDown(keyCode))
		.Subscribe(x =>
		{
            if (!lifeWindow.isShow)
            {
			    lifeWindow.Show(PlayerStateManager.Instance.life);
            }
            else
            {
                lifeWindow.Hide();
            }
		})
		.AddTo(gameObject);
	}
}
