/*
 * Holds the current schedule and, while play is running, replaces it every scheduleChangeTimeSec
 * seconds with the next entry from a shuffled pool. Every change is announced by publishing this
 * manager on MessageBroker; receivers read GetCurrentSchedule. The pool is rebuilt once it is used
 * up.
 */
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using UniRx.Triggers;

public class ScheduleManager : SingletonMonoBehaviour<ScheduleManager> {
	public enum SCHEDULE_LEVEL {
		NONE    = -2,
		DEFAULT = -1,
		NOMAL,
		HARD,
		DANGER,
	};

	public ScheduleData defaultSchedule;
	public List<ScheduleData> dataList;
	private ScheduleData currentSchedule;
	public List<ScheduleData> playScheduleData;
	public float scheduleChangeTimeSec = 10f;
	public ScheduleManager.SCHEDULE_LEVEL currentLevel;
	public float timeCount;
	public bool playChimeSE;
	public bool onEnabled;
	public ScheduleData stopScheduleData;

	// Use this for initialization
	void Start () {
		// 難易度設定を支給
		currentLevel = ScheduleManager.SCHEDULE_LEVEL.NOMAL;
		// プレイ用のスケジュールデータを作成
		InitPlayScheduleData();
		// 起動時のスケジュールを設定
		SetSchedule(defaultSchedule);

		// The timer only advances when the level is not NONE, onEnabled is set, and the game is in
		// PLAY. Pausing therefore freezes the count rather than resetting it.
		this.UpdateAsObservable()
			.Where(x => currentLevel != ScheduleManager.SCHEDULE_LEVEL.NONE)
			.Where(x => this.onEnabled)
			.Where(x => SingletonMonoBehaviour<GameManager>.Instance.state == GameManager.GAME_STATE.PLAY)
			.Subscribe(x => {
				timeCount += Time.deltaTime;
				if (timeCount >= scheduleChangeTimeSec) {
					ChangeSchedule();
				}
			}).AddTo(this);
	}

	/// <summary>
	/// Turns the timer off before publishing stopScheduleData. The BGM is left unchanged.
	/// </summary>
	public void StopSchedule() {
		this.onEnabled = false;
		SetSchedule(this.stopScheduleData);
	}
	public void RestartSchedule() {
		UnityEngine.Debug.Log("RestartSchedule");
		this.onEnabled = true;
		// Restart draws a new schedule without the chime, instead of returning to the one that was
		// stopped.
		ChangeSchedule(false);
	}

	/// <summary>
	/// Unlike ChangeSchedule, this neither draws from the pool nor touches the BGM.
	/// </summary>
	public void SetSchedule(ScheduleData sd, bool IsPlayChime = false) {
		timeCount = 0;
		currentSchedule = sd;
		playChimeSE = IsPlayChime;
		MessageBroker.Default.Publish(this);
	}

	public void ChangeLevel(ScheduleManager.SCHEDULE_LEVEL level) {
		currentLevel = level;
	}

	/// <summary>
	/// 一定時間ごとにスケジュールを変更
	/// </summary>
	public void ChangeSchedule(bool IsPlayChime = true) {
		timeCount = 0;
		// プレイ用のスケジュールがない場合は作り直し
		if (playScheduleData.Count == 0) {
			InitPlayScheduleData();
		}
		currentSchedule = playScheduleData.Pop();
		// 現時点ではすべてのアナウンス付きで放送
		playChimeSE = IsPlayChime;
		// 変更したらステージデータ送る
		MessageBroker.Default.Publish(this);
		// BGMを再生
		this.UpdateBGM();
	}

	/// <summary>
	/// スケジュールデータを送信
	/// </summary>
	public void SendScheduleData () {
		MessageBroker.Default.Publish(this);
	}

	/// <summary>
	/// Entries with scheduleID 9999 never enter the play pool, so they can only be shown through
	/// SetSchedule.
	/// </summary>
	public void InitPlayScheduleData () {
		playScheduleData = new List<ScheduleData>();
		for (int i = 0; i < dataList.Count; i++) {
			if (dataList[i].scheduleID != 9999) {
				playScheduleData.Add(dataList[i].Clone());
			}
		}
		// シャッフル
		playScheduleData.Shuffle();
	}

	public void UpdateBGM () {
		// With customBGM, the stream track is played only when the BGMMode setting equals 1 and
		// the schedule uses the stream setting. Every other case plays bgmName. Without customBGM,
		// the BGM is reset.
		if (currentSchedule.customBGM) {
			if (SingletonMonoBehaviour<GameManager>.Instance.saveData.settingView.GetValue(BRABETROSettingDataBase.CATEGORY.BGMMode) == 1) {
				if (currentSchedule.useStreamSetting) {
					SingletonMonoBehaviour<GameManager>.Instance.BGMPlay(currentSchedule.bgmNameStream);
				}
				else {
					SingletonMonoBehaviour<GameManager>.Instance.BGMPlay(currentSchedule.bgmName);
				}
			}
			else {
				SingletonMonoBehaviour<GameManager>.Instance.BGMPlay(currentSchedule.bgmName);
			}
		}
		else {
			SingletonMonoBehaviour<GameManager>.Instance.BGMReset();
		}
	}

	public ScheduleData GetCurrentSchedule () {
		return currentSchedule;
	}

	public bool HasCustomBGM () {
		bool b = false;
		// Returns false while no schedule has been set.
		if (currentSchedule != null) {
			if (currentSchedule.customBGM) {
				b = true;
			}
		}
		return b;
	}
}
