/*
 * Toggles between PLAY and PAUSE when the settings button is pressed. The settings view is shown
 * on pause and hidden on resume. Input comes from Rewired player 0 and is read every frame only
 * while enabled and while the player state is NOMAL.
 */
using UnityEngine;
using UniRx;
using UniRx.Triggers;

public class SettingManager : MonoBehaviour {
	public string settingKey = "Setting";
	private Rewired.Player _pl;
	public BRABETROSettingViewManager setting;
	public bool isEnabled = true;

	// Use this for initialization
	void Start () {
		_pl = Rewired.ReInput.players.GetPlayer(0);

		this.UpdateAsObservable()
			.Where(x => isEnabled)
			.Where(x => SingletonMonoBehaviour<PlayerStateManager>.Instance.state == PlayerStateManager.PLAYER_STATE.NOMAL)
			.Where(x => _pl.GetButtonDown(settingKey))
			.Subscribe(x => {
				if (SingletonMonoBehaviour<GameManager>.Instance.state == GameManager.GAME_STATE.PLAY) {
					SingletonMonoBehaviour<GameManager>.Instance.state = GameManager.GAME_STATE.PAUSE;
					this.setting.Show();
				}
				else if (SingletonMonoBehaviour<GameManager>.Instance.state == GameManager.GAME_STATE.PAUSE) {
					SingletonMonoBehaviour<GameManager>.Instance.state = GameManager.GAME_STATE.PLAY;
					this.setting.Hide();
				}
			}).AddTo(this);
	}

	/// <summary>
	/// Only restores PLAY. The view is not hidden here.
	/// </summary>
	public void CloseSetting () {
		SingletonMonoBehaviour<GameManager>.Instance.state = GameManager.GAME_STATE.PLAY;
	}
}
