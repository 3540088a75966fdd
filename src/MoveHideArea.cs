/*
 * Exec moves the hide point of the hide area found by hideAreaName to hideTarget, and does nothing
 * when no area has that name.
 */
using UnityEngine;

public class MoveHideArea : MonoBehaviour {

	public string hideAreaName;
	public Transform hideTarget;
	// Use this for initialization
	void Start () {

	}

	public void Exec()
	{
		HideAreaObject hao = SingletonMonoBehaviour<HideAreaManager>.Instance.SearchNameHideArea (hideAreaName);
		if (hao != null) {
			
			hao.SetHidePoint (hideTarget);
		}
	}
}
