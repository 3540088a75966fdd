/*
 * Plays the use sound and pulls the launcher's trigger, so the sound plays whether Shot fires,
 * starts a reload or does nothing.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class UseItemRPG : UseItemBase
{
	public ItemRPG			rpg;

	void Start () {}

	public override void Use()
	{
		Debug.Log("UseItemRPG : USE");

		MasterAudio.PlaySound3DAtTransform(seName, this.transform);
		rpg.Shot();
	}
}
