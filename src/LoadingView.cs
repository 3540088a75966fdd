/*
 * Shows or hides a loading overlay by setting alpha, input flags and isShow together, with no
 * fade.
 */
using UnityEngine;

public class LoadingView : MonoBehaviour {

	public CanvasGroup view;
	public bool isShow;

	// Use this for initialization
	void Start () {
	}

	public void Show(){
		view.blocksRaycasts = true;
		view.interactable = true;
		view.alpha = 1;
		isShow = true;
	}

	public void Hide(){
		view.blocksRaycasts = false;
		view.interactable = false;
		view.alpha = 0;
		isShow = false;
	}
}
