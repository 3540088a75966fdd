/*
 * Runs a boss damage event. When allowed, it cancels other global events, marks the enemy's event
 * manager busy, pauses the behavior tree and plays an action sequence, and EventEnd reverses those
 * steps. A yoshiki mode counts shots and, at exactly five, replaces the next event start with its
 * own action. Damage and ItemViewChange are helpers that hit the player and show or hide the
 * inventory view.
 */
using BehaviorDesigner.Runtime;
using EasySelect;
using UniRx;
using UniRx.Triggers;
using UnityEngine;

public class MakinaBossEvent : EnemyEventBase
{
    public BehaviorTree ai;
    public AIActionManager act;

    public MakinaBossAI settingdata;

    //ダメージイベント中かどうか
    [SerializeField]
    bool isEventPlay = false;

    public float dmgValue = 5;

    public bool isLookPlayer = true;


    //yoshiki専用変数
    public bool isYoshikiMode = false;
    public int shotCount = 0;
    public AIActionManager yoshikiEvent;

    void Start()
    {
    }

    /// <summary>
    /// イベント実行できるかどうかの判定
    /// </summary>
    /// <returns></returns>
    bool IsEventPlay()
    {
        // Stricter than the base check, because it also requires the player to be in NOMAL state.
        bool w_isEventPlay = false;
        //全体のイベントが実行可能、脅威のゲームステートがイベント中でなければ
        if (isEnabled == true
            && SingletonMonoBehaviour<PlayerStateManager>.Instance.state == PlayerStateManager.PLAYER_STATE.NOMAL
            && SingletonMonoBehaviour<GameManager>.Instance.state == GameManager.GAME_STATE.PLAY
            && eventManager.state == EnemyEventManager.EVENT_STATE.NONE)
        {
            w_isEventPlay = true;
        }
        return w_isEventPlay;
    }

    /// <summary>
    /// イベント開始
    /// </summary>
    public void EventStart()
    {
        if (IsEventPlay() == false)
        {
            return;
        }

        // Only a count of exactly 5 matches. For example, after SetYoshikiMode and five
        // AddShotCount calls the yoshiki action plays once and mode turns off, but shotCount keeps
        // its value, so a sixth shot in a later mode skips this branch.
        if (shotCount == 5 && isYoshikiMode == true)
        {
            yoshikiEvent.Play();
            isYoshikiMode = false;
            return;
        }

        if (isLookPlayer == true)
        {
            settingdata.LookPlayerStart();
        }
        //全体のイベントキャンセル
        SingletonMonoBehaviour<BurakuraManager>.Instance.CanselEvent();
        isEventPlay = true;
        // Marking the manager busy makes IsEventPlay return false, so EventStart cannot re-enter
        // until EventEnd.
        eventManager.OnEventStart();
        ai.DisableBehavior();
        act.Play();
    }

    /// <summary>
    /// イベント終了
    /// </summary>
    public void EventEnd() {
        eventManager.OnEventEnd();
        // Runs whether or not isLookPlayer started the look.
        settingdata.LookPlayerEnd();
        ai.EnableBehavior();
        isEventPlay = false;
    }

    /// <summary>
    /// PlayerにDMG
    /// </summary>
    public void Damage()
    {
        // Skips the hit when no PlayerStateManager exists.
        if (SingletonMonoBehaviour<PlayerStateManager>.Instance != null)
        {
            SingletonMonoBehaviour<PlayerStateManager>.Instance.life.Damage(dmgValue);
        }
    }

    /// <summary>
    /// UIを隠す・見せる
    /// </summary>
    /// <param name="isShow"></param>
    public void ItemViewChange(bool isShow)
    {
        EasySelectInventoryItemViewChange e = new EasySelectInventoryItemViewChange();
        e.isShow = isShow;
        MessageBroker.Default.Publish(e);
    }

    public void SetYoshikiMode()
    {
        isYoshikiMode = true;
    }

    public void AddShotCount()
    {
        // Shots fired outside yoshiki mode are not counted.
        if (isYoshikiMode == true)
        {
            shotCount++;
        }
    }
}
