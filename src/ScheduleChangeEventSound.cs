/*
 * On each schedule change, plays the soundName group only when the manager's playChimeSE flag is
 * set.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class ScheduleChangeEventSound : ScheduleChangeEventReceiver {
	public string soundName;
	public override void OnChangeSchedule (ScheduleManager sm)
	{
		if (sm.playChimeSE) {
			MasterAudio.PlaySound (soundName);
		}
	}
}
