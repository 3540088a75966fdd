/*
 * Holds the enemy back at game start and starts it the first time a map change reports a total
 * room count of one. Start sets the start schedule and disables ScheduleManager. EnemyStart
 * activates the AI and its helpers and re-enables ScheduleManager. One frame later it switches to
 * the enemy schedule and warps the enemy into the target room. isInit limits this to once, and
 * debugNoEnemyMode blocks the automatic start.
 */
using UnityEngine;
using UniRx;
using UniRx.Triggers;

public class EnemyStartUtil : MonoBehaviour {
	/// <summary>
	/// 動くEnemyのAIのスクリプト
	/// </summary>
	public EnemyBase enemyAI;
	/// <summary>
	/// マップのルート
	/// </summary>
	public GameObject mapRoot;
	/// <summary>
	/// 現在のマップを検知するクラス
	/// </summary>
	public PlayerMapChecker mapChecker;
	/// <summary>
	/// 出現させたい部屋名
	/// </summary>
	public string targetMapName;

	public ScheduleData gameStartScheduleData;
	public ScheduleData enemyShowScheduleData;

	[SerializeField]
	bool isInit;

    public bool debugNoEnemyMode;
	// Use this for initialization
	void Start () {
		// ゲーム開始時のスケジュールを設定
		SingletonMonoBehaviour<ScheduleManager>.Instance.currentLevel = ScheduleManager.SCHEDULE_LEVEL.NONE;

		SingletonMonoBehaviour<ScheduleManager>.Instance.SetSchedule (gameStartScheduleData,false);
		SingletonMonoBehaviour<ScheduleManager>.Instance.enabled = false;


        // イベントが来たら一時的に初期化処理
        mapChecker.onChangeMap
			.Where(x => !debugNoEnemyMode)
            .Where(x => !isInit)
			.Where(x => x.GetTotalRoomCount() == 1)
			.Subscribe (x => {

				EnemyStart();
			}).AddTo(this.gameObject);
	}

	/// <summary>
	/// エネミーを活動させる
	/// </summary>
	public void EnemyStart()
	{
		// Set first, so the map-change filter rejects further events from here on.
		isInit = true;
		// AIを動かす
		enemyAI.gameObject.SetActive (true);
		enemyAI.StartEnemy ();
		enemyAI.GetCurrentArea ();
		MaterialChanger mc = enemyAI.GetComponentInChildren<MaterialChanger> ();

		if (mc != null)
		{
			mc.GetMaterials ();
		}

		SingletonMonoBehaviour<ScheduleManager>.Instance.enabled = true;

		// 感知スクリプトを動かす
		enemyAI.GetComponentInChildren<EnemyEncounterChecker> ().isEnabled = true;

		// セリフスクリプトを動かす
		EnemyMovieLetterEvent el = enemyAI.GetComponentInChildren<EnemyMovieLetterEvent> ();
		if (el != null)
		{
			el.state = EnemyMovieLetterEvent.STATE.WAIT;
		}


		//マキナちゃん位置調整
		Observable.Return (0)
			.DelayFrame(1)
			.Subscribe(x=>{

				// スケジュールも更新
				SingletonMonoBehaviour<ScheduleManager>.Instance.SetSchedule(enemyShowScheduleData,true);
				SingletonMonoBehaviour<ScheduleManager>.Instance.currentLevel = ScheduleManager.SCHEDULE_LEVEL.NOMAL;

				bool isSuccess = false;

				// Transform.Find matches a direct child name or a slash-separated path, not a deep
				// search; if no child or WayPointData is found, RandomWarp(0) places the enemy
				// instead.
				Transform target = mapRoot.transform.Find(targetMapName);
				if (target != null)
				{
					WayPointData wpd = target.GetComponentInChildren<WayPointData>();
					if (wpd != null)
					{
						Debug.Log ("<color=blue>マキナちゃん出現</color>" + targetMapName);
						wpd.EnemyWarp(enemyAI.gameObject);
						isSuccess = true;
					}
				}

				if(!isSuccess)
				{
					Debug.Log ("<color=blue>マキナちゃん出現</color>近くにワープ");
					SingletonMonoBehaviour<WayPointManager>.Instance.RandomWarp(0);
				}

			}).AddTo(this.gameObject);
	}

	/// <summary>
	/// Warps the enemy to the target room only, with no schedule change and no fallback warp.
	/// </summary>
	public void DebugMapCheck()
	{
		Transform target = mapRoot.transform.Find(targetMapName);
		if (target != null) 
		{
			WayPointData wpd = target.GetComponentInChildren<WayPointData>();
			if (wpd != null)
			{
				wpd.EnemyWarp(enemyAI.gameObject);
			}
		}
	}


}
