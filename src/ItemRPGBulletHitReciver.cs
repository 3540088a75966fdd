/*
 * Lets a target react to a rocket hit exactly once: the first TakeDamage clears isEnabled and
 * fires takeDamageEvent, and every later call is ignored.
 */
using UnityEngine;
using UnityEngine.Events;

public class ItemRPGBulletHitReciver : MonoBehaviour
{
	public UnityEvent			takeDamageEvent;

	private bool				isEnabled		= true;
	public bool IsEnabled
	{
		get { return isEnabled; }
	}

	void Start () {}

	public void TakeDamage()
	{
		if (isEnabled)
		{
			Debug.Log("RPGダメージ受信");
			isEnabled	= false;
			takeDamageEvent.Invoke();
		}
	}
}
