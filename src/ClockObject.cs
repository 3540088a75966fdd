using UnityEngine;
using DG.Tweening;
using UniRx;

public class ClockObject : MonoBehaviour {
	public GameObject bigHand;
	public GameObject littleHand;
	public int nowHour;
	public int nowMin;
	// Use this for initialization
	void Start () {
		// Each published TimeDate moves the hands. AddTo ends the subscription when this
		// GameObject is destroyed.
		MessageBroker.Default.Receive<TimeDate>().Subscribe(x => SetTime(x.hour, x.min)).AddTo(this.gameObject);
	}

	public void SetTime (int hour, int min) {
		nowHour = hour;
		nowMin = min;
		this.bigHand.transform.DOLocalRotate(this.GetTimeRotMin(), 1, RotateMode.FastBeyond360);
		this.littleHand.transform.DOLocalRotate(this.GetTimeRotHour(), 1, RotateMode.FastBeyond360);
	}

	public Vector3 GetTimeRotHour () {
		// 30 degrees per hour, plus half a degree per minute using integer division. For example,
		// 3:45 gives 90 + 22 = 112 degrees.
		return new Vector3(){ z = (nowHour * 30) + (nowMin / 2)};
	}
	public Vector3 GetTimeRotMin () {
		// 6 degrees per minute, so 45 minutes gives 270.
		return new Vector3(){ z = (nowMin * 6f)};
	}
}
