/*
 * A log entry that can destroy itself after a delay.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;

public class GameLogData : MonoBehaviour {
    public Text logText;
	// Use this for initialization
	void Start () {
		
	}

	public void RemoveTimerSet(float deleteTime)
	{
		// The subscription is tied to this object, so destroying the object earlier also cancels
		// the timer.
		Observable.Timer (System.TimeSpan.FromSeconds (deleteTime))
			.Take (1)
			.Subscribe (x => {
				Destroy (this.gameObject);
			}).AddTo(this.gameObject);
	}

}
