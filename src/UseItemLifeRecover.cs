/*
 * Plays a sound, and if enabled spawns the effect as a child of the player camera at effectPos
 * with zero local rotation and effectScale. It then restores recoverValue life and shows the life
 * window with the new value.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class UseItemLifeRecover : UseItemBase
{
	public float recoverValue = 30f;

	void Start () {}

	public override void Use()
	{
		MasterAudio.PlaySound(seName);

		if (useEffect && effect != null)
		{
			Transform t 		= PlayerStateManager.Instance.playerCamera.transform;
			GameObject obj  	= Instantiate(effect);
			obj.transform.parent = t;
			obj.transform.localPosition = effectPos;
			obj.transform.localEulerAngles = Vector3.zero;
			obj.transform.localScale = effectScale;
		}

		// 体力回復
		PlayerStateManager.Instance.life.Recover(recoverValue);
		PlayerStateManager.Instance.lifeWindow.Show(PlayerStateManager.Instance.life);
	}
}
