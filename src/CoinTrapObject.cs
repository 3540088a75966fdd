/*
 * Spawns one coin at each listed point under a common root, and later clears everything under that
 * root. isShow records which of the two was done last.
 */
using UnityEngine;

public class CoinTrapObject : MonoBehaviour {
	// コインのプレハブ
	public GameObject coinPrefab;
	// コイン発生位置
	public Transform coinRoot;
	//実際にコインを描画するポイントの座標リスト
	public Transform[] coinCreatePointList;
	public bool isShow;

	// Use this for initialization
	void Start () {
	}

	public void CreateCoin () {
		for (int i = 0; i < coinCreatePointList.Length; i++) {
			var inst = Instantiate(this.coinPrefab);
			inst.transform.position = coinCreatePointList[i].position;
			// Setting the parent after the position keeps the coin at the point's world position.
			inst.transform.parent = this.coinRoot;
		}
		isShow = true;
	}

	public void RemoveObject () {
		// Every child of coinRoot is destroyed, including children that were not spawned by
		// CreateCoin.
		foreach(Transform n in this.coinRoot) {
			Destroy(n.gameObject);
		}
		isShow = false;
	}
}
