/*
 * Shows a message window, types out its text with a sound, and hides it three seconds after typing
 * completes. Visibility is switched through the CanvasGroup's alpha, raycast blocking and
 * interactivity, and Start hides it.
 */
using UnityEngine;
using UniRx;
using DarkTonic.MasterAudio;

public class SaveDeleteMessageView : MonoBehaviour
{
	public CanvasGroup			window;
	public UITextTypeWriter		typeText;
	[SoundGroup]
	public string				seName;

	void Start()
	{
		Hide();
	}

	public void Show()
	{
		// Init reads the label's text back into the typewriter and clears the label before typing
		// starts.
		typeText.Init();
		window.blocksRaycasts		= true;
		window.interactable			= true;
		window.alpha				= 1f;
		typeText.StartType();
		MasterAudio.PlaySound(seName);

		typeText
		.onComplateEvent
		.Delay(System.TimeSpan.FromSeconds(3.0f))
		.Take(1)
		.Subscribe(x =>
		{
			Hide();
		})
		.AddTo(gameObject);
	}

	public void Hide()
	{
		window.blocksRaycasts		= false;
		window.interactable			= false;
		window.alpha				= 0f;
	}
}
