/*
 * Keeps a list of registered warp areas and picks one on request. A caller can get a random area
 * inside the player's current map, or the registered area nearest to a given transform.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class WarpAreaManager : SingletonMonoBehaviour<WarpAreaManager> {
	public List<WarpAreaObject> warpAreaData;

	private PlayerMapChecker mapChecker;

	// Use this for initialization
	void Start () {
		// mapChecker is cached here, so GetWarpPointCurrentRoom relies on Start having run.
		this.mapChecker = SingletonMonoBehaviour<PlayerStateManager>.Instance.mapChecker;
	}

	public void AddWarpArea(WarpAreaObject wao) {
		// The list is created on first registration.
		if (this.warpAreaData == null) {
			this.warpAreaData = new List<WarpAreaObject>();
		}
		this.warpAreaData.Add(wao);
	}

	/// <summary>
	/// Returns null when the player is in no map or the map has no warp area among its children.
	/// </summary>
	public WarpAreaObject GetWarpPointCurrentRoom () {
		WarpAreaObject rtn = null;
		var room = mapChecker.GetCurrentMap();
		if (room == null) {
			return null;
		}
		var wpList = room.GetComponentsInChildren<WarpAreaObject>();
		if (wpList.Length > 0) {
			rtn = wpList.RandomAt();
		}
		return rtn;
	}

	public WarpAreaObject GetWarpPoint (Transform target) {
		// Sorted by ascending distance to the target. Example: areas 3 and 7 units away give the
		// 3-unit one. ElementAtOrDefault returns null for an empty list.
		var nearPointList = this.warpAreaData.OrderBy(x => Vector3.Distance(target.transform.position, x.gameObject.transform.position));
		int index = 0;
		return nearPointList.ElementAtOrDefault(index);
	}
}
