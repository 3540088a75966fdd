/*
 * Plays a terminal popup once per ShowWindow. The popup resets, scales up with an overshoot and
 * types its text, shows the error line one second after typing ends, and scales down one second
 * later. onShowEvent fires at the start, onCloseEvent at close, and onComplateEvent after the
 * close tween.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using DG.Tweening;
using UniRx;
using UniRx.Triggers;
using System;
using UnityEngine.Events;

public class TarminalTrapWindow : TarminalWindow
{
	public float				typeSpeedSec		= 0.001f;
	public float				windowShowTime		= 0.2f;
	private bool				isPlayText			= false;

	public UnityEvent			onShowEvent;
	public UnityEvent			onCloseEvent;
	public UnityEvent			onComplateEvent;

	/// <summary>
	/// The window starts hidden, with zero scale and the error line off, until ShowWindow runs.
	/// </summary>
	void Awake()
	{
		errorMessageText.gameObject.SetActive(false);
		this.transform.localScale	= Vector3.zero;
	}

	// ウインドウ表示
	public void ShowWindow()
	{
		errorMessageText.gameObject.SetActive(false);
		this.transform.localScale	= Vector3.zero;
		typeWriter.Reset();

		onShowEvent.Invoke();

		transform
		.DOScale(Vector3.one, windowShowTime)
		.SetEase(Ease.OutBack)
		.OnComplete(() =>
		{
			ShowText();
		});
	}

	private void ShowText()
	{
		// Blocks a second typing run while one is in progress; the flag is cleared only when the
		// close tween completes.
		if (isPlayText)
		{
			return;
		}
		isPlayText						= true;

		typeWriter.typeSpeedSec			= typeSpeedSec;
		typeWriter.StartType();

		// Take(1) keeps each run to a single close, because the completion subject is reused
		// across runs.
		typeWriter
		.onComplateEvent
		.Take(1)
		.Delay(TimeSpan.FromSeconds(1.0f))
		.Do(_ =>
		{
			errorMessageText.gameObject.SetActive(true);
		})
		.Delay(TimeSpan.FromSeconds(1.0f))
		.Subscribe(x =>
		{
			CloseWindow();
		})
		.AddTo(gameObject);
	}

	private void CloseWindow()
	{
		onCloseEvent.Invoke();

		transform
		.DOScale(Vector3.zero, windowShowTime)
		.SetEase(Ease.InBack)
		.OnComplete(() =>
		{
			errorMessageText.gameObject.SetActive(false);
			this.transform.localScale	= Vector3.zero;
			isPlayText					= false;

			onComplateEvent.Invoke();
		});
	}
}
