/*
 * Shows and hides bars that grow and shrink vertically. Init flattens each image to zero Y scale
 * and hides the group; Show and Hide tween the Y scale to 1 or 0 over dulation. Alpha changes at
 * once, so Hide makes the group invisible before the shrink finishes.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MovieLetterGUI : MonoBehaviour {

	public float dulation = 0.5f;
	public CanvasGroup view;
	public List<Image> imgs;

	public bool isShow;

	// Use this for initialization
	void Start () {
		Init ();

	}

	public void Init(){
		for (int i = 0; i < imgs.Count; i++) {
			imgs [i].transform.localScale = new Vector3 (1, 0, 1);
		}
		view.alpha = 0;
		isShow = false;
	}

	public void Show(){
		if (isShow) {
			return;
		}

		for (int i = 0; i < imgs.Count; i++) {
			imgs [i].transform.DOScaleY (1, dulation);
		}

		view.alpha = 1;
		isShow = true;
	}

	public void Hide(){
		for (int i = 0; i < imgs.Count; i++) {
			imgs [i].transform.DOScaleY (0, dulation);
		}
		view.alpha = 0;
		isShow = false;
	}
}
