using UnityEngine;

public class AttachObject : MonoBehaviour {
	public Transform _target;
	float defaultPosY = 0;
	Vector3 sabun;
	// Use this for initialization
	void Start () {
		// The offset is taken once, so the object keeps its starting world offset while its local
		// Y stays fixed.
		sabun = transform.position - _target.position;
		defaultPosY = transform.localPosition.y;
	}

	// Update is called once per frame
	void Update () {
		if (_target != null) {
			transform.position = _target.position + sabun;
			// Local Y is forced back after the world move, so only X and Z follow the target.
			transform.localPosition = new Vector3(transform.localPosition.x, defaultPosY, transform.localPosition.z);
		}
	}
}
