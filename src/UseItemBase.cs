/*
 * Base item whose Use does nothing. Subclasses override Use and share the sound name and the
 * effect settings kept here: the prefab, its local position and its scale.
 */
using UnityEngine;

public class UseItemBase : MonoBehaviour, IUseItem
{
	public string seName;

	public bool useEffect;
	public GameObject effect;
	public Vector3 effectPos = Vector3.zero;
	public Vector3 effectScale = Vector3.one;
	public bool autoRemove = true;

	void Start () {}

	public virtual void Use()
	{

	}
}
