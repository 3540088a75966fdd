/*
 * Forwards fade calls to the FadeView singleton.
 */
using UnityEngine;
using UniRx.Triggers;
using UniRx;

public class FadeViewBridge : MonoBehaviour {
	public float fadeTime = 0.5f;

	public void Send()
	{
		// Shows one frame later, using whatever fadeTime the singleton currently has.
		Observable.Return(0)
			.DelayFrame(1)
			.Take(1)
			.Subscribe(x=>{
				SingletonMonoBehaviour<FadeView>.Instance.Show();
			}).AddTo(this.gameObject);
	}

	public void Show()
	{
		// The singleton keeps this fadeTime afterwards, so later fades from other callers use it
		// too.
		SingletonMonoBehaviour<FadeView>.Instance.fadeTime = fadeTime;
		SingletonMonoBehaviour<FadeView>.Instance.Show ();
	}

	public void Hide()
	{
		SingletonMonoBehaviour<FadeView>.Instance.fadeTime = fadeTime;
        SingletonMonoBehaviour<FadeView>.Instance.Hide ();
	}

	public void QuickHide()
	{
		SingletonMonoBehaviour<FadeView>.Instance.QuickHide ();
	}

	public void QuickShow()
	{
		SingletonMonoBehaviour<FadeView>.Instance.QuickShow ();
	}
}
