/*
 * Runs the teacher's announcements while the schedule with ID 4 is active. Schedule messages
 * switch it on or off, and a hide message triggers a reaction. When the teacher is silent, a
 * per-frame countdown picks the next line. Its choice depends on whether the player is hidden and
 * how near the teacher is. PlayVoice starts the audio and the telop, and another per-frame check
 * clears the speaking flag when the audio stops.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;

public class SportsDayLiveManager : SingletonMonoBehaviour<SportsDayLiveManager> {
	public bool isEnabled; //朝礼状態になっているか
	public CanvasGroup telopCanvas; //表示中のテロップ
	public Text telopText; //表示中のテロップのテキスト
	public GameObject telopWindow; //テロップ枠
	public AudioSource liveAudio; //先生の声
	public Transform player; //プレイヤー
	public Transform enemy; //先生
	public bool isPlayVoice; //先生が話しているか
	public float voiceIdleTime; //待ち時間
	public EnemyVoiceData startVoice; //朝礼開始時の発言
	public EnemyVoiceData endVoice; //朝礼終了時の発言
	public List<EnemyVoiceData> approachVoice; //プレイヤーが近づいたときの発言集
	public List<EnemyVoiceData> notapproachVoice; //プレイヤーが近づいたときの発言集（近づかなかった時ver）
	public EnemyVoiceData goalVoice; //プレイヤー到達時の発言
	public List<EnemyVoiceData> randomVoice; //ランダムで出る発言集
	public EnemyVoiceData playerHideVoice; //プレイヤーが隠れた直後の発言
	public List<EnemyVoiceData> playerHideWaitVoice; //隠れている間の発言集
	private EnemyVoiceData lastPlayVoice; //最後に出力したボイスデータ

	// Use this for initialization
	void Start () {
		UpdateIdleTime();
		telopText.text = string.Empty;
		MessageBroker.Default.Receive<ScheduleManager>().Subscribe(x => {
			// Order matters here. isEnabled is set before the start voice and cleared after the
			// end voice, because PlayVoice does nothing while disabled. As a result, the end voice
			// only plays when leaving the enabled state.
			if (x.GetCurrentSchedule().scheduleID == 4) {
				isEnabled = true;
				telopCanvas.alpha = 1;
				StartUndokaiVoice();
			}
			else {
				EndUndokaiVoice();
				telopCanvas.alpha = 0;
				isEnabled = false;
			}
		}).AddTo(this);
		MessageBroker.Default.Receive<PlayerStateManager.PLAYER_STATE>().Subscribe(x => {
			if (x == PlayerStateManager.PLAYER_STATE.HIDE) {
				// The hide reaction is still dropped if a voice is already playing, since it does
				// not interrupt.
				StartHidePlayer();
			}
		}).AddTo(this);
		this.UpdateAsObservable()
			.Where(x => isPlayVoice)
			.Subscribe(x => {
				//音声が止まったらテロップも止める
				if (!liveAudio.isPlaying) {
					telopText.text = "・・・";
					// Clearing the flag lets the idle countdown below resume.
					isPlayVoice = false;
				}
			}).AddTo(this);
		// The gap only counts down while enabled and silent, so it measures time from the end of
		// the last voice.
		this.UpdateAsObservable()
			.Where(x => isEnabled)
			.Where(x => !isPlayVoice)
			.Subscribe(x => {
				voiceIdleTime -= Time.deltaTime;
				if (voiceIdleTime <= 0) {
					// SelectVoice sets the next gap itself, so it runs after the default one.
					UpdateIdleTime();
					SelectVoice();
				}
			}).AddTo(this);
	}

	//放送を流す
	public void SelectVoice () {
		// When the player is hidden, the early return keeps the 5–10 s gap that WaitHidePlayer
		// sets. The other branches fall through and get 15–25 s.
		if (SingletonMonoBehaviour<PlayerStateManager>.Instance.state == PlayerStateManager.PLAYER_STATE.HIDE) {
			WaitHidePlayer(); //隠れている間は特殊な放送
			return;
		}
		else {
			// 10 is a world-space distance between the player and the teacher.
			if (CheckDistance() <= 10) {
				ApproachVoice(); //近づかれた
			}
			else {
				// Range(0, 10) returns an integer from 0 to 9, so values 6–9 give a random voice
				// (40%) and 0–5 give the not-approach voice (60%).
				if (UnityEngine.Random.Range(0, 10) > 5) {
					RandomLiveVoice(); //ランダムな放送
				}
				else {
					NotApproachVoice(); //近づかなかったが通りかかったときのイベントメッセージ
				}
			}
		}
		//放送終了後から次に放送を始めるまでの時間を計算し直す
		voiceIdleTime = UnityEngine.Random.Range(15f, 25f);
	}

	//プレイヤーが隠れた
	public void StartHidePlayer () {
		PlayVoice(this.playerHideVoice);
		UpdateIdleTime();
	}

	//プレイヤーが隠れたボイスを出して以降
	public void WaitHidePlayer () {
		PlayVoice(GetRandomVoice(playerHideWaitVoice));
		UpdateIdleTime();
	}

	//朝礼フラグが立った時に流れるボイス
	public void StartUndokaiVoice () {
		PlayVoice(startVoice);
		UpdateIdleTime();
	}

	//朝礼フラグが折られた時に流れるボイス
	public void EndUndokaiVoice () {
		// stopVoice lets the end voice bypass the still-playing check.
		PlayVoice(endVoice, true);
	}

	//朝礼中にたまに流れるボイス
	public void RandomLiveVoice () {
		PlayVoice(GetRandomVoice(randomVoice));
	}

	//先生が近づいたときに流れるボイス
	public void ApproachVoice () {
		PlayVoice(GetRandomVoice(approachVoice));
	}
	//先生が通りかかったときに流れるボイス
	public void NotApproachVoice () {
		PlayVoice(GetRandomVoice(notapproachVoice));
	}

	//先生が到達してしまったときに流れる
	public void GoalVoice () {
		PlayVoice(goalVoice);
	}

	//プレイヤーと先生の距離を測る
	public float CheckDistance () {
		return Vector3.Distance(player.position, enemy.position);
	}

	//放送間隔をランダムで設定し直す
	public void UpdateIdleTime () {
		voiceIdleTime = UnityEngine.Random.Range(5f, 10f);
	}

	//該当するボイスを再生する
	public void PlayVoice (EnemyVoiceData d, bool stopVoice = false) {
		//先生のセッティングが有効かどうか
		if (!isEnabled) return;
		//プレイヤー自身が死亡状態ならキャンセル
		if (SingletonMonoBehaviour<PlayerStateManager>.Instance.state == PlayerStateManager.PLAYER_STATE.DEAD) return;
		//放送が再生中のとき、スキップが効かない放送なら処理をキャンセル
		if (liveAudio.isPlaying && !stopVoice) return;
		//ボイスデータが設定されていたら再生
		if (d.voiceData != null && d.voiceData.Count > 0) {
			// One clip is chosen at random from the set. spatialBlend 0 plays it fully 2D,
			// whatever the distance.
			EnemyVoiceClipData voice = d.voiceData.RandomAt();
			liveAudio.spatialBlend = 0;
			liveAudio.clip = voice.clip;
			liveAudio.Play();
			isPlayVoice = true;
			telopText.text = SingletonMonoBehaviour<EasySelect.EasySelectLangManagerBase>.Instance.GetTranslation(voice.textKey);
			// Recorded only when something actually played, and used by GetRandomVoice to avoid
			// repeats.
			lastPlayVoice = d;
		}
	}

	public EnemyVoiceData GetRandomVoice (List<EnemyVoiceData> d) {
		if (lastPlayVoice != null) {
			// Skips the last voice set played; with nothing else left, the whole list is picked from.
			return d.Where(x => x != lastPlayVoice).ToList().RandomAt() ?? d.RandomAt();
		}
		else {
			// Before any voice has played, the whole list is a candidate.
			return d.RandomAt();
		}
	}
}
