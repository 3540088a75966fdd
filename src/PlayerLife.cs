/*
 * Tracks player health and publishes itself on the UniRx MessageBroker after each change, so
 * listeners read lifeNow and state. Start refills life and sets dmgRate from the saved difficulty.
 * Damage scales by that rate and DamageOverride by its own factor. Either one, on reaching zero,
 * clamps life, marks death, fires onDeadEvent and sets timeScale to 0. Once dead, damage and
 * healing are ignored until SetLifeMax revives.
 */
using UnityEngine;
using UnityEngine.UI;


using UniRx;
using UnityEngine.Events;

public class PlayerLife : MonoBehaviour
{
    //シーン上で寿命をリセットしておく。タイトルシーン以外で開始したとき用。

    public enum STATE
    {
        NONE,

        DAMAGE,

        RECOVER,

        RESET = 999,
    }

    public STATE state = STATE.NONE;

    public float lifeNow = 100;

    public float lifeMax = 100;

    public bool damageEnabled = true;

    public float dmgRate = 1;

    public bool isDead;

    public UnityEvent onDeadEvent;


    void Start()
    {
        SetLifeMax();

        if (SingletonMonoBehaviour<LevelManager>.Instance != null)
        {
            // For example, 20 damage becomes 30 on HARD, 60 on VERY_HARD and 10 on EASY. With no
            // LevelManager, dmgRate keeps its serialized value.
            switch (SingletonMonoBehaviour<LevelManager>.Instance.Load())
            {
                case LevelManager.LEVEL.HARD:
                    dmgRate = 1.5f;
                    break;

                case LevelManager.LEVEL.VERY_HARD:
                    dmgRate = 3f;
                    break;

                case LevelManager.LEVEL.EASY:
                    dmgRate = 0.5f;
                    break;

                default:
                    dmgRate = 1;
                    break;

            }
        }
    }

    //外部からHPを回復する
    public void Recover(float val)
    {
        if (isDead) return;
        lifeNow += val;
        state = STATE.RECOVER;
        // Overheal is clamped by a full reset, which sets state to RESET and publishes. SendEvent
        // below then publishes a second time with that same state.
        if (lifeNow >= lifeMax) SetLifeMax();
        SendEvent();
    }

    //外部からダメージを受ける
    public void Damage(float dmg)
    {

        if (isDead) return;

        if (!damageEnabled) return;

        dmg *= dmgRate;

        lifeNow -= dmg;

        state = STATE.DAMAGE;

        //死んだ時の処理
        if (lifeNow <= 0)
        {

            lifeNow = 0;

            isDead = true;

            // onDeadEvent runs with isDead already true and lifeNow at 0, before timeScale is
            // zeroed and before the final publish.
            onDeadEvent.Invoke();

            // SetLifeMax does not restore timeScale, so reviving leaves time frozen unless
            // something else sets it.
            Time.timeScale = 0;

        }

        SendEvent();
    }

    //ダメージレート無視のダメージ
    public void DamageOverride(float dmg, float overrideRate = 1)
    {
        if (isDead) return;

        if (!damageEnabled) return;

        dmg *= overrideRate;

        lifeNow -= dmg;

        state = STATE.DAMAGE;

        //死んだ時の処理
        if (lifeNow <= 0)
        {

            lifeNow = 0;

            isDead = true;

            onDeadEvent.Invoke();

            Time.timeScale = 0;

        }

        SendEvent();
    }

    /// <summary>
    /// 寿命を最大(初期値)に戻す。
    /// </summary>
    public void SetLifeMax()
    {
        lifeNow = lifeMax;
        isDead = false;
        state = STATE.RESET;
        SendEvent();
    }

    private void SendEvent()
    {
        MessageBroker.Default.Publish(this);
    }


    //デバッグで外から即死させる用
    private void DebugDead()
    {
        // 9999 is still scaled by dmgRate, for example to 4999.5 on EASY. It has no effect while
        // damageEnabled is false.
        Damage(9999);
    }
}
