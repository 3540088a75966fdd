/*
 * Using this item only plays its sound at the item's position.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class UseItemSweets : UseItemBase
{
	void Start () {}

	public override void Use()
	{
		MasterAudio.PlaySound3DAtTransform(seName, this.transform);
	}
}
