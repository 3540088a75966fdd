/*
 * Opens the fast travel view with a sound; when the view is already shown, it does nothing and
 * plays no sound.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class UseItemFastTravel : UseItemBase
{
	void Start () {}

	public override void Use()
	{
		if (FastTravelView.Instance.isShow)
		{
			return;
		}

		MasterAudio.PlaySound(seName);
		FastTravelView.Instance.Show();
	}
}
