/*
 * A coin-changer prop that runs one cycle per call to MoneyIn: an inserted object slides in, a
 * coin is spawned at the exit point, and the machine returns to idle. The state field keeps
 * MoneyOut from acting unless a MoneyIn cycle is running. The selector stays off until ResetState
 * runs.
 */
using UnityEngine;
using DG.Tweening;

public class ChangeMachine : MonoBehaviour {
	public enum STATE {
		IDLE,
		MONEY_IN,
		MONEY_OUT,
	};
	public EasySelect.SelectorExecuteObject selector;
	public ChangeMachine.STATE state;
	public GameObject satu;
	public float initPosZ = 0.22f;
	public float endPosZ = 0.1f;
	public GameObject coinPrefab;
	public GameObject coinExitPoint00;

	public string moneyInSE;
	public string coinExitSE;

	public float moveTime = 2f;

	[SerializeField]
	GameObject tmpCoin;

	// Use this for initialization
	void Start () {
		ResetState();
	}

	public void MoneyIn () {
		if (state == ChangeMachine.STATE.IDLE) {
			// A new cycle waits until the previously spawned coin is gone, because Unity compares
			// destroyed objects equal to null.
			if (this.tmpCoin == null) {
				this.selector.isEnabled = false;
				this.state = ChangeMachine.STATE.MONEY_IN;
				satu.SetActive(true);
				// A zero-duration tween snaps the object to the start depth first, so every slide
				// begins at initPosZ.
				this.satu.transform.DOLocalMoveZ(this.initPosZ, 0);
				this.satu.transform.DOLocalMoveZ(this.endPosZ, this.moveTime)
					.OnComplete(() => {
						this.MoneyOut();
					});

				DarkTonic.MasterAudio.MasterAudio.PlaySound3DAtTransform(moneyInSE, this.coinExitPoint00.transform);
			}
		}
	}
	public void MoneyOut () {
		if (state == ChangeMachine.STATE.MONEY_IN) {
			satu.SetActive(false);
			state = ChangeMachine.STATE.MONEY_OUT;
			// The coin is parented to the exit point, so it follows that transform.
			this.tmpCoin = GameObject.Instantiate(coinPrefab, coinExitPoint00.transform);
			DarkTonic.MasterAudio.MasterAudio.PlaySound3DAtTransform(coinExitSE, this.coinExitPoint00.transform);
			ResetState();
		}
	}
	public void ResetState () {
		state = ChangeMachine.STATE.IDLE;
		this.selector.isEnabled = true;
		satu.SetActive(false);
	}
}
