using UnityEngine;
using UniRx;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Sends its data to the message box and fires onComplateEvent once when that message is closed.
/// </summary>
public class MessageViewBridge : MonoBehaviour {

	public MessageViewData data;

	public UnityEvent onComplateEvent;


	// Use this for initialization
	void Start () {
	}

	public void Send(){
		SingletonMonoBehaviour<MessageView>.Instance.Show (data);

		// This subscribes after Show, so a Show ignored because the box was busy still fires this
		// on the next completion.
		SingletonMonoBehaviour<MessageView>.Instance.onComplate.Take (1).Subscribe (x => {
			onComplateEvent.Invoke ();
		}).AddTo(this.gameObject);
	}
}
