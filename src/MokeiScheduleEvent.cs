/*
 * Lets a schedule switch this enemy on and off. Each ScheduleManager broadcast compares the
 * current schedule ID with targetScheduleID. A match starts movement, re-enables the listed
 * sibling events and warps the enemy near the player if it is in another room. Any other ID
 * freezes the enemy, cancels those siblings and holds the event manager in EVENT, which blocks
 * events that check it. The enemy starts frozen.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using Pathfinding;
using UniRx;
using UnityEngine;

/// <summary>
/// スケジュールマネージャークラスから変数を取得し、移動のオンオフを制御する
/// 包丁持ちより優先して実行される
/// </summary>
public class MokeiScheduleEvent : EnemyEventBase
{
    public ZintaimokeiAI mokei;
    public BehaviorTree ai;
    public AIPath aipath;
    public Animancer.AnimancerComponent anim;

    public List<EnemyEventBase> otherEventList;

    bool isMove = false;
    public int targetScheduleID = 1;

    void Start()
    {
        MessageBroker.Default.Receive<ScheduleManager>()
            .Subscribe(x => {
                if (x.GetCurrentSchedule().scheduleID == targetScheduleID)
                {
                    MoveStart();
                }
                else {
                    MoveStop();
                }
            })
            .AddTo(gameObject);
        // Applied once at start so the enemy stays frozen until a matching schedule arrives.
        MoveStop();
    }

    void MoveStop()
    {
        otherEventList.ForEach(x => {
            // EventCansel sets each sibling's isEnabled to false unless a sibling overrides it;
            // MokeiDamageEvent also runs its closing shake.
            x.EventCansel();
        });
        eventManager.OnEventStart();
        ai.DisableBehavior(true);
        aipath.enabled = false;
        // The idle clip is played at speed 0, so the pose freezes on its first frame.
        anim.Play(mokei.idleAnim, 0.2f).Speed = 0.0f;
        isMove = false;
    }

    public void MoveStart()
    {
        eventManager.OnEventEnd();
        ai.EnableBehavior();
        aipath.enabled = true;
        anim.Play(mokei.walkAnim, 0.2f);
        //他のEventを有効化
        otherEventList.ForEach(x => {
            x.isEnabled = true;
        });
        MoveRoom();
        // Set after MoveRoom, which clears isMove, so IsMove reports true after MoveStart.
        isMove = true;
    }

    public void MoveRoom()
    {
        //プレイヤーと別の部屋ならプレイヤーの近くに
        if (!SingletonMonoBehaviour<WayPointManager>.Instance.WithSameRoomAsPlayer(mokei.dchara))
        {
            SingletonMonoBehaviour<WayPointManager>.Instance.GetRandomPointPlayerNear(3).EnemyWarp(mokei.gameObject);
        }
        isMove = false;
    }

    public bool IsMove() {
        return isMove;
    }
}
