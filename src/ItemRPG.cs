/*
 * Runs a one-round launcher as a state cycle. Start mounts a bullet and marks READY, Shot fires it
 * and goes EMPTY, and the next Shot while EMPTY moves to RELOAD and plays a tween sequence that
 * mounts a new bullet and returns to READY. Shot does nothing in RELOAD or NONE.
 */
using UnityEngine;
using DG.Tweening;
using DarkTonic.MasterAudio;
using EasySelect;
using UniRx;

public class ItemRPG : MonoBehaviour
{
	public enum STATE
	{
		NONE,
		RELOAD,
		READY,
		EMPTY
	}

	public STATE					currentState;

	public Transform				shotPoint;
	public GameObject				currentBullet;
	public ItemRPGBullet			bullet;

	public string					shotSE;
	public string					reloadSE;

	public EasySelectInventoryData	itemData;

	Sequence						sq;

	void Start()
	{
		QuickReload();
		currentState			= STATE.READY;
	}

	// 発射
	public void Shot()
	{
		Debug.Log("発射");

		// リロードが必要
		if (currentState == STATE.EMPTY)
		{
			currentState		= STATE.RELOAD;
			Reload();
		}
		// 弾が残っている
		else if (currentState == STATE.READY)
		{
			// Detaching the bullet from shotPoint lets it fly in world space; clearing
			// currentBullet afterwards is what lets Reload proceed.
			var bulletObj		= currentBullet.GetComponent<ItemRPGBullet>();
			bulletObj.transform.parent
								= null;

			bulletObj.Shot();
			currentBullet		= null;
			MasterAudio.PlaySound3DAtTransform(shotSE, shotPoint);
			currentState		= STATE.EMPTY;
		}
	}

	public void QuickReload()
	{
		currentBullet 			= Instantiate(bullet.gameObject);
		currentBullet.transform.parent
								= shotPoint;

		currentBullet.transform.localPosition		 = Vector3.zero;
		currentBullet.transform.localEulerAngles	 = Vector3.zero;
	}

	// リロード
	public void Reload()
	{
		Debug.Log("リロード");

		// A bullet still mounted means there is nothing to reload, so the sequence is skipped and
		// the state is left as it is.
		if (currentBullet != null)
		{
			return;
		}

		// Tilts the weapon to z 300 degrees over 0.5 s, waits 1 s, mounts a new bullet, tilts back
		// to itemData.rot over 0.5 s, then marks READY, so a reload takes about 2 s.
		Vector3 vec					= new Vector3(itemData.rot.x, itemData.rot.y, 300f);

		// Kills a running sequence so two reload tweens never drive the rotation at once.
		if (sq != null && sq.IsPlaying())
		{
			sq.Kill();
		}
		sq							= DOTween.Sequence();

		sq
		.Append(
			transform.DOLocalRotate(vec, 0.5f, RotateMode.Fast)
		);

		sq
		.AppendInterval(1.00f);

		sq
		.AppendCallback(() =>
		{
			QuickReload();
		});

		sq
		.Append(
			transform.DOLocalRotate(itemData.rot, 0.5f, RotateMode.Fast)
		);

		sq
		.AppendCallback(() =>
		{
			currentState				= STATE.READY;
		});

		MasterAudio.PlaySound3DAtTransform(reloadSE, shotPoint);
	}
}
