/*
 * Switches the localization manager into BUG mode for a fixed time and then back to NOMAL. Each
 * switch publishes a LocalizeTextUpdate so listeners refresh their text.
 */
using UnityEngine;
using UniRx;
using UniRx.Triggers;

public class UICrashManager : SingletonMonoBehaviour<UICrashManager> {
	public enum MODE {
		NONE,
		CRASH,
	};
	public UICrashManager.MODE mode;
	public float crashTimeCount = 60;
	public float crashTimeSettingSec = 60;

	void Start () {
		// Counting happens only in CRASH mode. After crashTimeSettingSec (60 by default) the mode
		// reverts and the UI is refreshed once.
		this.UpdateAsObservable()
			.Where(x => mode == UICrashManager.MODE.CRASH)
			.Subscribe(x => {
				crashTimeCount += Time.deltaTime;
				if (crashTimeCount >= crashTimeSettingSec) {
					crashTimeCount = 0;
					mode = UICrashManager.MODE.NONE;
					this.UpdateUIEvent();
				}
			}).AddTo(this);
	}

	/// <summary>
	/// Calling this during a crash restarts the full duration.
	/// </summary>
	public void CrashStart () {
		crashTimeCount = 0;
		mode = UICrashManager.MODE.CRASH;
		this.UpdateUIEvent();
	}

	public void UpdateUIEvent () {
		if (mode == UICrashManager.MODE.NONE) {
			SingletonMonoBehaviour<EasySelect.EasySelectLangManagerBase>.Instance.mode = EasySelect.EasySelectLangManagerBase.MODE.NOMAL;
		}
		else {
			SingletonMonoBehaviour<EasySelect.EasySelectLangManagerBase>.Instance.mode = EasySelect.EasySelectLangManagerBase.MODE.BUG;
		}
		// Published after the mode is set, so receivers read the new mode.
		EasySelect.LocalizeTextUpdate eventData = new EasySelect.LocalizeTextUpdate();
		MessageBroker.Default.Publish(eventData);
	}
}
