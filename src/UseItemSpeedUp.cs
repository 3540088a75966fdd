/*
 * Plays a sound and starts speed up mode through the item effect manager.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class UseItemSpeedUp : UseItemBase
{
	void Start() {}

	public override void Use()
	{
		MasterAudio.PlaySound(seName);
		ItemEffectManager.Instance.StartSpeedUpMode();
	}
}
