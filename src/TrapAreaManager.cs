/*
 * Chooses a room trap for the enemy's current area. It returns null when the area is unknown,
 * already has a trap set, or has no unset trap left.
 */
using System.Linq;
using UnityEngine;

public class TrapAreaManager : SingletonMonoBehaviour<TrapAreaManager> {
	public EnemyBase enemy;

	// Use this for initialization
	void Start () {
	}

	public TrapAreaObject GetCurrentRoomTrapArea () {
		var currentArea = enemy.GetCurrentArea();
		TrapAreaObject rtnTrap = null;
		if (currentArea != null) {
			// Searches the area's whole child hierarchy for trap components.
			var trapDatas = currentArea.gameObject.GetComponentsInChildren<TrapAreaObject>();
			//現在の部屋に有効になっている警報トラップがあればキャンセル
			if (this.IsCurrentRoomSetTrap(trapDatas)) {
				UnityEngine.Debug.Log("現在の部屋にはトラップが設置済みなのでキャンセル");
				return null;
			}
			// Only unset traps are candidates. Example: with three traps and one set, the check
			// above has already returned null.
			trapDatas = trapDatas.Where(x => !x.data.isSet).ToArray();
			if (trapDatas == null || trapDatas.Length == 0) {
				rtnTrap = null;
            }
            else {
				rtnTrap = trapDatas.RandomAt();
			}
		}
		return rtnTrap;
	}

	//現在いるエリアに警報トラップが設置されているかどうかを判定
	public bool IsCurrentRoomSetTrap (TrapAreaObject[] trapData) {
		bool isSet = false;
		for (int i = 0; i < trapData.Length; i++) {
			if (!isSet) {
				if (trapData[i].data.isSet) {
					isSet = true;
					break;
				}
			}
		}
		return isSet;
	}
}
