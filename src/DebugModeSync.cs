/*
 * Holds references for DebugMode, which sets the hide-area debug flag, raises stamina and life to
 * 999999, calls StaminaSetting(true), sets eec.checkTime to 1.0 and disables the room warp event.
 */
using UnityEngine;
using UniRx;

public class DebugModeSync : MonoBehaviour {

	public EnemyEncounterChecker eec;
	public EnemyRoomWarpEvent erwe;
	public BaseFirstPersonControllerRewired bfpc;
	// Use this for initialization
	void Start () {
		
	}

	void DebugMode()
	{
		SingletonMonoBehaviour<HideAreaManager>.Instance.isDebug = true;
		bfpc.staminaMax = 999999f;
		bfpc.staminaNow = 999999f;
		SingletonMonoBehaviour<PlayerStateManager>.Instance.life.lifeNow = 999999f;
		SingletonMonoBehaviour<PlayerStateManager>.Instance.life.lifeMax = 999999f;

		SingletonMonoBehaviour<PlayerStateManager>.Instance.StaminaSetting (true);


		eec.checkTime = 1.0f;
		erwe.isEnabled = false;
	}
}
