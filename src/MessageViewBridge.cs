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
		var view = SingletonMonoBehaviour<MessageView>.Instance;

		// While the box is busy this waits for it to hide, so the data is shown and onComplateEvent
		// follows this message's own close.
		view.ObserveEveryValueChanged (x => x.state).Where (x => x == MessageView.STATE.HIDE).Take (1).Subscribe (s => {
			view.Show (data);

			view.onComplate.Take (1).Subscribe (x => {
				onComplateEvent.Invoke ();
			}).AddTo(this.gameObject);
		}).AddTo(this.gameObject);
	}
}
