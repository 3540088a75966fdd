/*
 * Singleton timer for a bread-eating state. EatBread starts a 180 s countdown in EAT, the
 * per-frame subscription counts it down and returns to NONE at zero, and EatEnd ends it at once. A
 * value-change subscription keeps breadObject active only while the state is EAT.
 */
using UnityEngine;
using UniRx;
using UniRx.Triggers;

public class EnemyBreadManager : SingletonMonoBehaviour<EnemyBreadManager>
{
	public enum BREAD_STATE
    {
		NONE,
		EAT
    }

	public BREAD_STATE state = BREAD_STATE.NONE;
	public float timer = 0;
	public GameObject breadObject;
    // Start is called before the first frame update
    void Start()
    {
		// The starting value is also emitted, so breadObject is set to match the initial state
		// right away.
		this.ObserveEveryValueChanged(x => state)
			.Subscribe(x =>
			{
				if(x == BREAD_STATE.NONE)
                {
					breadObject.SetActive(false);
                }
                else
                {
					breadObject.SetActive(true);
				}
			})
			.AddTo(this.gameObject);

		this.UpdateAsObservable()
			.Where(x => state == BREAD_STATE.EAT)
			.Subscribe(x =>
			{
				timer -= Time.deltaTime;

				if(timer <= 0)
                {
					state = BREAD_STATE.NONE;
                }
			})
			.AddTo(this.gameObject);
	}

	public void EatBread()
    {
		timer = 180;
		state = BREAD_STATE.EAT;
    }

	public void EatEnd()
    {
		timer = 0;
		state = BREAD_STATE.NONE;
	}
}
