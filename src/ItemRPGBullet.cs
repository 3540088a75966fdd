/*
 * Moves a fired projectile along its local right axis until its first trigger contact or until ten
 * seconds pass. Before Shot it sits idle with its trail hidden. Removal spawns the effect prefab
 * at the bullet's position and destroys the bullet.
 */
using UnityEngine;
using DG.Tweening;
using UniRx;
using UniRx.Triggers;

public class ItemRPGBullet : MonoBehaviour
{
	public string				soundName;
	public GameObject			effect;
	public GameObject			trailRoot;

	public float				speed = 1f;

	public bool					isShot;
	public bool					isHit;

	public float				deleteTime;

	void Start()
	{
		trailRoot.SetActive(false);

		this
		.OnTriggerEnterAsObservable()
		.Where(x => isShot)
		.Where(x => !isHit)
		.Subscribe(x =>
		{
			Debug.Log("弾がヒット");
			var r			= x.gameObject.GetComponent<ItemRPGBulletHitReciver>();

			if (r != null)
			{
				r.TakeDamage();
			}

			DeleteBullet();
		})
		.AddTo(gameObject);
	}

	public void Shot()
	{
		if (!isShot && !isHit)
		{
			isShot				= true;
			isHit				= false;
			deleteTime			= 10.0f;
			trailRoot.SetActive(true);
		}
	}

	void Update()
	{
		if (!isShot || isHit)
		{
			return;
		}

		// Scaling by deltaTime makes speed a distance per second, independent of frame rate.
		Vector3 vec		= Vector3.right * speed * Time.deltaTime;
		gameObject.transform.Translate(vec, Space.Self);

		// 自動で削除
		deleteTime		-= Time.deltaTime;
		if (deleteTime <= 0.0f)
		{
			DeleteBullet();
		}
	}

	void DeleteBullet()
	{
		// Destroy takes effect at the end of the frame, and setting this first makes Update and
		// any trigger events in that frame skip the bullet.
		isHit			= true;
		GameObject obj	= Instantiate(effect);
		obj.transform.position	= transform.position;

		Destroy(this.gameObject);
	}
}
