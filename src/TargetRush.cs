/*
 * Steps the boss through a pick-up-and-throw attack with a small state machine whose public
 * methods serve as event callbacks. SetTarget saves the player's current position in a new
 * RushTarget object and moves from IDLE to SET_TARGET. MoveTarget puts the boss AI into pick-up
 * mode and starts the countdown, and ThrowObject resets the AI variables, launches the held object
 * and returns to IDLE. The other methods create the senpuki object in front of the boss, attach it
 * to itemSetPoint and change its looks.
 */
using UnityEngine;
using UniRx;
using UniRx.Triggers;
using UnityEngine.Events;

public class TargetRush : MonoBehaviour
{
    public enum STATE
    {
        IDLE,   //待機
        SET_TARGET,
        COUNTDOWN, //カウントダウン（終わったらオブジェクトを投下する）
        DROP,
    }

    public STATE state = STATE.IDLE;
    public float speed = 1.0f;
    public GameObject enemy;
    public Transform itemSetPoint;
    public CreateSenpukiObject createSenpuki;
    public float countDonwTimerInit = 5.0f;
    public float countDonwTimer; //攻撃までのカウントダウンタイマー
    private GameObject shotTarget;

    public UnityEvent moveStartEvent;
    public UnityEvent dropEvent;
    private MakinaBossAI ai;

    // Start is called before the first frame update
    void Start()
    {
        ai = enemy.GetComponent<MakinaBossAI>();

        this.UpdateAsObservable()
            .Where(x => state == STATE.COUNTDOWN)
            .Subscribe(x =>
            {
                countDonwTimer -= Time.deltaTime;

                // Once the timer runs out, dropEvent fires once; ThrowObject puts the state back to
                // IDLE.
                if (countDonwTimer <= 0)
                {
                    state = STATE.DROP;
                    dropEvent.Invoke();
                }
            })
            .AddTo(this.gameObject);
    }

    public void SetTarget()
    {
        // Any earlier RushTarget is destroyed even when the state check below then rejects the
        // call.
        if (shotTarget != null)
        {
            Destroy(shotTarget);
        }

        if (state != STATE.IDLE)
        {
            return;
        }

        shotTarget = new GameObject();
        shotTarget.name = "RushTarget";
        // The target is a snapshot of the player's position at this moment; it does not follow the
        // player afterwards.
        shotTarget.transform.position = SingletonMonoBehaviour<PlayerStateManager>.Instance.player.transform.position;

        state = STATE.SET_TARGET;
    }

    public void CreateSenpuki()
    {
        createSenpuki.CreateObject();
        // The new object is placed 0.5 units ahead of the boss along its forward axis and takes
        // the boss's rotation.
        createSenpuki.createObject.transform.position = enemy.transform.position + enemy.transform.forward * 0.5f;
        createSenpuki.createObject.transform.eulerAngles = enemy.transform.eulerAngles;
    }

    public void RemoveSenpukiFront()
    {
        if (createSenpuki.weaponSenpuki != null)
        {
            createSenpuki.weaponSenpuki.FrontViewChange(false);
        }
    }

    public void ChangeMaterialSenpukiRot()
    {
        if (createSenpuki.weaponSenpuki != null)
        {
            createSenpuki.weaponSenpuki.Change();
        }
    }

    public void ScaleChangeSenpukiRot()
    {
        if (createSenpuki.weaponSenpuki != null)
        {
            createSenpuki.weaponSenpuki.BigScale();
        }
    }

    public void PickupItem()
    {
        if (createSenpuki.weaponSenpuki != null)
        {
            // Parenting to itemSetPoint with zero local position and rotation makes the object
            // ride along with the carry point.
            createSenpuki.createObject.transform.parent = itemSetPoint;
            createSenpuki.createObject.transform.localPosition = Vector3.zero;
            createSenpuki.createObject.transform.localEulerAngles = Vector3.zero;
        }
    }

    public void RotateStart()
    {
        if (createSenpuki.weaponSenpuki != null)
        {
            createSenpuki.weaponSenpuki.RotStart();
        }
    }

    public void MoveTarget()
    {
        // MoveTarget advances only from SET_TARGET, so it needs an earlier SetTarget call that got
        // past its IDLE check.
        if (state != STATE.SET_TARGET)
        {
            return;
        }

        ai.PickUpMode();

        state = STATE.COUNTDOWN;
        // The timer is refilled from countDonwTimerInit, so each countdown starts from the full
        // time, 5 s by default.
        countDonwTimer = countDonwTimerInit;
        moveStartEvent.Invoke();
    }

    public void ThrowObject()
    {
        ai.SetVars();

        // The launch velocity is 10 along the boss's forward plus 4.5 up. For a boss facing world
        // +Z that is (0, 4.5, 10), about 11 units/s in total.
        Vector3 thorowVel = (enemy.transform.forward * 10.0f) + (enemy.transform.up * 4.5f);
        createSenpuki.ThorowObject(thorowVel);
        // ThrowObject does not check the state, so it returns to IDLE from any phase, including
        // DROP.
        state = STATE.IDLE;
    }
}
