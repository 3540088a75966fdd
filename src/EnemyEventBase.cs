/*
 * Base class for enemy events. It holds the enemy's shared EnemyEventManager and an isEnabled
 * switch, and it allows an event only while that manager is idle, the game is in PLAY and the
 * switch is on.
 */
using UnityEngine;

/// <summary>
/// 敵に付与するイベントのベース
/// </summary>
public class EnemyEventBase : MonoBehaviour
{

    /// <summary>
    /// イベント処理を実行していいかのマネージャー
    /// </summary>
    public EnemyEventManager eventManager;

    /// <summary>
    /// Eventを実行していい状態かの汎用メソッド
    /// </summary>
    /// <returns>Eventを実行してよかったらtrue</returns>
    public bool IsStateExecutableEvent() {
        bool w_result = false;

        if(eventManager.state == EnemyEventManager.EVENT_STATE.NONE &&
            SingletonMonoBehaviour<GameManager>.Instance.state == GameManager.GAME_STATE.PLAY &&
            isEnabled == true)
        {
            w_result = true;
        }

        return w_result;
    }

    public bool isEnabled = true;

    /// <summary>
    /// Subclasses can override this to undo their own work before disabling. MokeiScheduleEvent
    /// calls it on sibling events to silence them.
    /// </summary>
    public virtual void EventCansel() { 
        isEnabled = false;
    }
}
