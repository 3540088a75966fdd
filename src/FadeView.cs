/*
 * Scene-wide singleton fade overlay on a CanvasGroup. Show blocks input at once and fades in from
 * fully clear; Hide fades out from fully opaque and releases input only when the fade ends. The
 * Quick methods switch without a tween.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class FadeView : SingletonMonoBehaviour<FadeView> {
	public CanvasGroup view;
	public float fadeTime = 0.5f;
	public bool isShow;

	// Use this for initialization
	void Start () 
	{
		
	}

	public void QuickShow()
	{
		view.blocksRaycasts = true;
		view.interactable = true;
		isShow = true;
		view.alpha = 1.0f;
	}

	public void QuickHide()
	{
		view.blocksRaycasts = false;
		view.interactable = false;
		isShow = false;
		view.alpha = 0.0f;
	}

	public void Show () 
	{
		view.blocksRaycasts = true;
		view.interactable = true;
		isShow = true;
		view.alpha = 0;
		view.DOFade (1.0f, fadeTime);

	}

	public void Hide()
	{
		view.alpha = 1.0f;
		view.DOFade (0.0f, fadeTime).OnComplete(()=>{
			view.blocksRaycasts = false;
			view.interactable = false;
			isShow = false;
		});
	}

}
