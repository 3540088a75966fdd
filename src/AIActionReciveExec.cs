/*
 * Waits for the first AIActionReciveData message on MessageBroker whose eventID equals its own,
 * then plays the AIActionManager on the same object, adding one if none exists. If the trigger is
 * disabled when the message arrives, the request is held and runs once SetEnabled(true) is called.
 */
using UnityEngine;
using UniRx;

/// <summary>
/// イベント実行用のコンポーネント
/// 配置をしたゲームオブジェクトにアクションマネージャーを作成し、
/// 引数に渡されたイベント番号と、トリガー番号が一致した場合に実行を許可する
/// </summary>
public class AIActionReciveExec : MonoBehaviour
{

    /// <summary>actionマネージャーで取得したいトリガー番号</summary>
    public int eventID;
    /// <summary>マネージャー</summary>
    public AIActionManager manager;
    /// <summary>イベント待機フラグ</summary>
    public bool isHold;
    /// <summary>イベント開始フラグ</summary>
    public bool isExec = false;
    /// <summary>トリガー有効どうかフラグ</summary>
    public bool isEnabled = true;

    // Use this for initialization
    void Start()
    {
        GetManager();
        // Take(1) ends the subscription after the first matching message, even when that message
        // is only held, and AddTo disposes it with the object.
        MessageBroker.Default.Receive<AIActionReciveData>()
            .Where(x => x.eventID == eventID)
            .Where(x => !isExec)
            .Take(1)
            .Subscribe(x =>
            {
                if (isEnabled)
                {
                    EventExec();
                }
                else
                {
                    //トリガー無効なら待機させとく
                    isHold = true;
                }
            }).AddTo(gameObject);
    }

    /// <summary>
    /// マネージャー取得するメソッド
    /// なかったら作る
    /// </summary>
    void GetManager()
    {
        manager = gameObject.GetComponent<AIActionManager>();
        if (manager == null)
        {
            manager = gameObject.AddComponent<AIActionManager>();
        }

        // For example, eventID 3 names the object "ReciveExec_3".
        gameObject.name = "ReciveExec_" + eventID;
    }

    /// <summary>
    /// トリガーの有効変化
    /// falseだったらtrueになったタイミングで実行もする
    /// </summary>
    /// <param name="val">有効/無効フラグ</param>
    public void SetEnabled(bool val)
    {
        isEnabled = val;
        if (isEnabled)
        {
            //待機していたら
            if (isHold)
            {
                // Only a held request runs here; enabling before any message arrives does nothing.
                EventExec();
            }
        }
    }

    /// <summary>
    /// イベント実行
    /// </summary>
    void EventExec()
    {
        // isExec is set even when Play does nothing, for example when the manager has no set
        // attached.
        manager.Play();
        //イベント終了
        isExec = true;
        isHold = false;
    }
}
