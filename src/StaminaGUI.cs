/*
 * Every frame, sets each gauge image's fill to the controller's current stamina divided by its
 * maximum. It colors the images red while the controller is in stamina recover mode and white
 * otherwise. All images in gaze show the same value.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;
using DG.Tweening;

public class StaminaGUI : MonoBehaviour
{
	public BaseFirstPersonControllerRewired		controller;
	public List<Image>							gaze;

	void Start()
	{
		this
		.UpdateAsObservable()
		.Subscribe(x =>
		{
			UpdateGaze();
		})
		.AddTo(gameObject);
	}

	private void UpdateGaze()
	{
		for (int i=0; i<gaze.Count; i++)
		{
			gaze[i].fillAmount		= (controller.staminaNow / controller.staminaMax);

			if (controller.isStaminaRecoverMode)
			{
				gaze[i].color		= Color.red;
			}
			else
			{
				gaze[i].color		= Color.white;
			}
		}
	}
}
