/*
 * Reveals a Text label's content over time, one character per UniRx interval tick or through a
 * DOTween text tween. Init captures the label's current text as the target and clears the label.
 * StartType replays that target and publishes onStartEvent at the start and onComplateEvent at the
 * end, with state set to TYPE while running and NOME otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using System;
using DG.Tweening;

public class UITextTypeWriter : MonoBehaviour
{
	public enum MODE
	{
		UNIRX,
		DOTWEEN,
	}

	public MODE						mode;

	public float					typeSpeedSec			= 0.2f;

	public Text						bodyLabel;
	[Multiline]
	string							allText;

	public enum TYPE_STATE
	{
		NOME,
		TYPE,
	}

	public TYPE_STATE				state;

	public Subject<UITextTypeWriter>			onStartEvent				= new Subject<UITextTypeWriter>();
	public Subject<UITextTypeWriter>			onComplateEvent				= new Subject<UITextTypeWriter>();

	public AudioSource				se;

	IDisposable						dp;

	void Awake()
	{
		Init();
	}

	public void Init()
	{
		allText						= bodyLabel.text;
		bodyLabel.text 				= "";
		state						= TYPE_STATE.NOME;
	}

	public void Reset()
	{
		bodyLabel.text				= "";
		state						= TYPE_STATE.NOME;
	}

	private void GetText()
	{
		bodyLabel					= gameObject.GetComponent<Text>();
	}

	public void StartType()
	{
		StopType();
		state						= TYPE_STATE.TYPE;
		
		int cnt						= 0;
		onStartEvent.OnNext(this);

		if (mode == MODE.UNIRX)
		{
			// Emits Length + 1 ticks, so cnt runs from 0 to Length: for "abc" the label shows "",
			// "a", "ab", "abc", and then completion fires.
			dp						= Observable
									.Interval(System.TimeSpan.FromSeconds(typeSpeedSec))
									.Take(allText.Length + 1)
									.Subscribe(x =>
									{
										bodyLabel.text 		= allText.Substring(0, cnt);
										cnt++;
									}, () =>
									{
										state		= TYPE_STATE.NOME;
										onComplateEvent.OnNext(this);
									}).AddTo(gameObject);
		}
		else if (mode == MODE.DOTWEEN)
		{
			var	beforeText				= bodyLabel.text;

			// In this mode typeSpeedSec is the duration of the whole tween, not the delay per
			// character.
			bodyLabel
			.DOText(allText, typeSpeedSec, true, ScrambleMode.None, null)
			.SetEase(Ease.Linear)
			.OnUpdate(() =>
			{
				// Plays the sound only after the text has changed from its starting value, and
				// only if the clip is not already playing.
				var tmp					= bodyLabel.text;
				if (beforeText == tmp)
				{
					return;
				}

				if (se != null && !se.isPlaying)
				{
					se.Play();
				}
			})
			.OnComplete(() =>
			{
				state		= TYPE_STATE.NOME;
				onComplateEvent.OnNext(this);
			});
		}
	}

	public void StopType()
	{
		// dp holds only the UniRx subscription, so this stops interval typing and resets state.
		if (dp != null)
		{
			dp.Dispose();
		}
		state = TYPE_STATE.NOME;		
	}
}
