/// <summary>
/// 敵にアタッチして、イベント中かどうかを管理する
/// </summary>
public class EnemyEventManager : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// 自身のステート
    /// アタッチされた数だけ、ステートもできてしまうが特に問題ない
    /// </summary>
    public EVENT_STATE state = EVENT_STATE.NONE;

    /// <summary>
    /// 自身のステート
    /// </summary>
    public enum EVENT_STATE
    {
        /// <summary>
        /// One state per manager component, so events share a lock only when they reference the
        /// same manager.
        /// </summary>
        NONE,       //イベントしてない状態
        EVENT       //イベント状態
    };

    /// <summary>
    /// 敵に対してEventが始まったときに呼ぶ
    /// Eventが始まったらこのクラスをアタッチされたゲームオブジェクトの
    /// Event管理クラスはステート：Eventになるよ、他のEventやBehaviorはその状態の時は動かないよ
    /// ステートが「NONE」になったら実行できるよ
    /// 実行するやつはゲームマネージャーの状態も見といてね
    /// </summary>
    public void OnEventStart()
    {
        // Not a counter: a second start is a no-op, and any single end releases the lock for every
        // event on this enemy.
        this.state = EnemyEventManager.EVENT_STATE.EVENT;
    }

    /// <summary>
    /// 敵に対してEventが終わったときに呼ぶ
    /// </summary>
    public void OnEventEnd()
    {
        this.state = EnemyEventManager.EVENT_STATE.NONE;
    }
}
