/*
 * A window that grows in when shown and, on its close button, notifies onDestroy and onClose, then
 * destroys burakuraWindow.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UnityEngine.Events;
using DG.Tweening;

public class BurakuraWindow : MonoBehaviour {
	public GameObject burakuraWindow;
	public Button closeButton;

	public UnityEvent onShow;
	public UnityEvent onClose;
	public Subject<BurakuraWindow> onDestroy = new Subject<BurakuraWindow>();
    // Use this for initialization
    void Start () {
		closeButton.OnClickAsObservable ()
			.Subscribe (x => {
				onDestroy.OnNext(this);
				onClose.Invoke();
				DeleteWindow ();
			}).AddTo(this.gameObject);
	}
	public void DeleteWindow()
	{
		Object.Destroy (burakuraWindow);
	}

	public void ShowWindow()
	{
		onShow.Invoke();
		gameObject.SetActive(true);
		// The current scale is the tween target: a (1,1,1) window drops to zero and grows back
		// over 0.2 seconds.
		var m = this.transform.localScale;
		this.transform.localScale = Vector3.zero;
		this.transform.DOScale (m, 0.2f);
	}
}
