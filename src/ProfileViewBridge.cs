/*
 * Opens the singleton ProfileView, either one frame later through Send or at once through Show.
 */
using UnityEngine;
using UniRx;
using UnityEngine.UI;
using UnityEngine.Events;

public class ProfileViewBridge : MonoBehaviour {

	public void Send(){


		Observable.Return (0).DelayFrame (1).Take (1).Subscribe (x => {
			SingletonMonoBehaviour<ProfileView>.Instance.Show ();
		}).AddTo(this.gameObject);
	}

	public void Show(){
		SingletonMonoBehaviour<ProfileView>.Instance.Show ();
	}
}
