/*
 * Plays the sound at this item's position and tells the photo sensor manager to take a shot.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class UseItemCamera : UseItemBase
{
	void Start() {}

	public override void Use()
	{
		MasterAudio.PlaySound3DAtTransform(seName, this.transform);
		PhotoSensorManager.Instance.Shot();
	}
}
