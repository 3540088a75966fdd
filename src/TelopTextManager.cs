/*
 * Plays a voice clip with a localized caption on a telop GUI that it spawns on demand. Once the
 * audio stops, a per-frame check clears the caption and, when autoDeleteGUI is set, destroys the
 * GUI. The next PlayVoice then spawns a new one. Unlike the morning-assembly manager, a new voice
 * always interrupts the current one.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;

public class TelopTextManager : MonoBehaviour {
	public bool autoDeleteGUI = true;
	public GameObject telopGUIPrefab;
	// Text
	private Text telopText; //表示中のテロップのテキスト
	// Audio
	public AudioSource liveAudio; //先生の声
	public bool isPlayVoice; //先生が話しているか
	public EnemyVoiceData voiceData;
	private GameObject telopGUI;

	// Use this for initialization
	void Start () {
		this.UpdateAsObservable()
			.Where(x => isPlayVoice)
			.Subscribe(x => {
				//音声が止まったらテロップも止める
				if (!liveAudio.isPlaying) {
					isPlayVoice = false;
					if (telopText != null) {
						telopText.text = string.Empty;
					}
					if (autoDeleteGUI && telopGUI != null) {
						Destroy(telopGUI);
					}
				}
			}).AddTo(this);
	}

	/// <summary>
	/// Plays the voiceData assigned to this component.
	/// </summary>
	public void Play () {
		PlayVoice(voiceData);
	}

	//該当するボイスを再生する
	public void PlayVoice (EnemyVoiceData d) {
		// テキストを所持するGUIがなかったら生成
		if (telopGUI == null) {
			// The GUI is spawned before the death check, so it exists even when the voice is then
			// cancelled.
			telopGUI = Instantiate(telopGUIPrefab);
			telopText = telopGUI.transform.Find("TelopText").GetComponent<Text>();
		}
		//プレイヤー自身が死亡状態ならキャンセル
		if (SingletonMonoBehaviour<PlayerStateManager>.Instance.state == PlayerStateManager.PLAYER_STATE.DEAD) {
			Debug.Log("プレイヤー死亡なのでボイスをキャンセル");
			return;
		}
		//放送が再生中なら停止
		if (liveAudio.isPlaying) {
			// The current voice is always stopped, so the newest call wins.
			liveAudio.Stop();
			if (telopText != null) {
				telopText.text = string.Empty;
			}
		}
		//ボイスデータが設定されていたら再生
		if (d.voiceData != null && d.voiceData.Count > 0) {
			// One clip is chosen at random from the set. spatialBlend 0 makes it non-positional.
			EnemyVoiceClipData voice = d.voiceData.RandomAt();
			liveAudio.spatialBlend = 0;
			liveAudio.clip = voice.clip;
			liveAudio.Play();
			isPlayVoice = true;
			if (telopText != null) {
				telopText.text = SingletonMonoBehaviour<EasySelect.EasySelectLangManagerBase>.Instance.GetTranslation(voice.textKey);
			}
		}
	}

	// テキストを削除
	public void ResetText () {
		if (telopText != null) {
			telopText.text = string.Empty;
		}
	}
}
