using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UniRx;
using UnityEngine.Events;
using System;

/// <summary>
/// AIマネージャー
/// シーケンスアクションを実行するクラス
/// アクションを追加したい場合は、AIActionを継承してこのクラスの処理系内に組み込む
/// </summary>
public class AIActionManager : MonoBehaviour
{
    public enum STATE
    {
        STOP,
        PLAY,
    }

    /// <summary>アクティブを許可するアクションマネージャー</summary>
    public bool isExec = true;

    //プレイヤーのでーた
    public GameObject target;
    /// <summary>現在のアクションデータ</summary>
    public AIActionDataSet actionDataSet;
    /// <summary>現在の親御</summary>
    [HideInInspector]
    public Transform currentParent;
    /// <summary>現在のID</summary>
    public int currentID;
    /// <summary>シーケンスアクションの状態</summary>
    public STATE actionState = STATE.STOP;
	public bool isAutoPlay = false;

	/// <summary>アクション強制停止状態</summary>
	public UnityEvent actionStopEvent;

	// Use this for initialization
	void Start()
    {
        // With isAutoPlay on, the sequence starts in Start.
        if (isAutoPlay)
        {
            Play();
        }
    }

    /// <summary>
    /// アクションデータセットを作成するメソッド
    /// </summary>
    void CreateActionData()
    {
        if (actionDataSet != null)
        {
            Debug.Log("すでにアクションが割り当てられています");
            return;
        }

        GameObject subObj = new GameObject();
        subObj.transform.parent = gameObject.transform;
        subObj.name = "ActionDataSet";
        subObj.transform.localPosition = subObj.transform.localEulerAngles = Vector3.zero;
        actionDataSet = subObj.AddComponent<AIActionDataSet>();
    }

    /// <summary>
    /// プレイ開始
    /// </summary>
    public void Play()
    {
        // With isExec false, all Play calls are ignored.
        if (!isExec)
        {
            return;
        }

        // Guards against running from the editor outside play mode.
        if (Application.isPlaying)
        {
            GetNextAction();
        }
        else
        {
            Debug.Log("プレイ中ではないため実行不可能");
        }
    }

    /// <summary>
    /// シーケンスアクション開始
    /// 現在のIDを参照して実行する
    /// </summary>
    public IEnumerator ActionStart()
    {
        // currentID must be a valid index here; StartAction is only called when it is in range.
        AIAction action = actionDataSet.actionData[currentID];

		//状態が同期状態なら
		if(!action.isAsync)
		{
			action.Exec(this);
			// Even a sync action takes one frame before the next begins.
			yield return 0;
		}
		else		//非同期状態なら
		{
			// Waits until the async action's coroutine ends.
			yield return StartCoroutine(action.ExecAsync(this));
		}
        
        
        currentID++;

		
		// For example, with 3 actions, after index 2 currentID becomes 3 and the state resets.
		if (currentID < actionDataSet.actionData.Count)
		{
			StartAction();
		}
		else
		{
			ResetState();
		}
	}

    /// <summary>
    /// シーケンスアクションを開始するメソッド
    /// </summary>
    private void StartAction()
    {
        // Stops the finishing coroutine and any others, so only one step runs at a time.
        StopAllCoroutines();
        StartCoroutine(ActionStart());
    }

    /// <summary>
    /// アクション開始とともにアクションをリセットし
    /// ０から開始するように設定する
    /// </summary>
    public void Action()
    {
        // A call while PLAY is ignored, so a running sequence does not restart.
        if (actionState == STATE.STOP)
        {
            // nullチェック
            // ロック状態かどうか
            if (actionDataSet != null &&
                !actionDataSet.isLock &&
                actionDataSet.actionData.Count > 0)
            {
                //ONEタイプならロックする
                if (actionDataSet.owner == AIActionDataSet.OWNER_TYPE.ONE)
                {
                    // A ONE set stays locked until ResetState, so other managers cannot start it
                    // meanwhile.
                    actionDataSet.isLock = true;
                }

                currentID = 0;
                actionState = STATE.PLAY;
                StartAction();
            }
            else
            {
                Debug.Log("アクションが存在しない:" + gameObject);
                
            }
        }
    }

	/// <summary>
	/// インスペクター上につけたアクションを強制停止
	/// </summary>
	public void Stop()
	{
        AIAction action = null;
        //コルーチンを止める処理も入れないとactionStateだけ変えても無駄
        if (actionDataSet != null && actionDataSet.actionData.Count > currentID)
        {
            action = actionDataSet.actionData[currentID];
            if (action != null)
            {
                action.Stop();
            }
        }

        // StopAllCoroutines ends the step, and ResetState clears PLAY and the lock.
        StopAllCoroutines();
        ResetState();
	}

	/// <summary>
	/// アクションを強制停止用
	/// 外部からはこのメソッドを使うといいよ
	/// </summary>
	public void Cansel()
	{
		// Unlike Stop, this also fires actionStopEvent.
		Stop();
        //強制中止時に任意アクション呼び出し
		actionStopEvent.Invoke();
	}

	/// <summary>
	/// イベントなどの情報をリセットする
	/// </summary>
	private void ResetState()
    {
        // Only a manager in PLAY holds its set's lock, so a stopped one leaves another manager's
        // lock alone.
        if(actionDataSet != null && actionState == STATE.PLAY)
        {
            actionDataSet.isLock = false;
        }
        actionState = STATE.STOP;
    }
    
    /// <summary>
    /// 次のアクションへ
    /// </summary>
    private void GetNextAction()
    {
        // Resets and starts the attached set from the beginning; with no set attached, nothing
        // happens.
        if (actionDataSet != null)
        {
            actionDataSet.SetData(this);
        }
    }
}
