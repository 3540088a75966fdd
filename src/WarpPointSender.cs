using UnityEngine;

/// <summary>
/// ワープしてくるやつ
/// </summary>
public class WarpPointSender : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
}
