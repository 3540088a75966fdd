using UnityEngine;

public class UseItemSpeedUp : UseItemBase
{
	void Start() {}

	public override void Use()
	{
		// Unlike the other items, no sound plays here.
		ItemEffectManager.Instance.StartSpeedUpMode();
	}
}
