/*
 * Plays a sound and starts stamina mode through the item effect manager singleton.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class UseItemStaminaInfinity : UseItemBase
{
	void Start () {}

	public override void Use()
	{
		MasterAudio.PlaySound(seName);
		ItemEffectManager.Instance.StartStaminaMode();
	}
}
