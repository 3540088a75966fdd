/*
 * Drives a dissolve-style fade on a group of UI images through one shared copy of
 * errorEffectMaterial. Init must run first: it clones the material, assigns the clone to every
 * image in effectTargetImages, caches the shader property id and sets the fade value to 1.
 * ShowEffect then tweens that value from 1 to 0 over effectTime.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UniRx;
using UnityEngine.UI;
using UnityEngine.Events;

public class LLSDTitleErrorView : MonoBehaviour {

	public List<Image> effectTargetImages;
	public Material errorEffectMaterial;

	public float deleteValue = 10;
	public float deleteTimeSec = 1.0f;
	public Subject<GUIDeleteEffect> effectComplateEvent = new Subject<GUIDeleteEffect>();

	public float defaultValue;
	public float effectTime = 3.0f;
	Material tmpEffectMat;

	int fullGlowDissolveFade;

	// Use this for initialization
	void Start () {
	}

	public void Init(){
		SetMaterial ();
		fullGlowDissolveFade = Shader.PropertyToID ("_FullGlowDissolveFade");
		Reset ();
	}

	Sequence sq;
	public void Reset(){
		tmpEffectMat.SetFloat (fullGlowDissolveFade, 1);
	}

	public void ShowEffect(){
		tmpEffectMat.SetFloat (fullGlowDissolveFade, 1);

		// Killing the earlier sequence stops its tween from still writing the property while the
		// new one restarts from 1.
		if (sq != null) {
			sq.Kill ();
		}
		sq = DOTween.Sequence ();
		sq.Append (tmpEffectMat.DOFloat(0, fullGlowDissolveFade, effectTime));
		sq.AppendInterval (0.5f);
		sq.OnComplete (() => {
			Debug.Log("エフェクト終了");
		});
	}

	public void SetMaterial(){
		tmpEffectMat = new Material (errorEffectMaterial);
		for (int i = 0; i < effectTargetImages.Count; i++) {
			effectTargetImages [i].material = tmpEffectMat;
		}
	}
}
