/*
 * Runs a damage scene when a chasing enemy's sensor sees the player first. The player is frozen,
 * the game state is set to WAIT, a dedicated damage camera takes over, and the enemy's body is
 * parked far below the level. The public attack methods then play clips and shake the camera, and
 * each shake also applies damage. CameraShakeStop's completion hands control back to the player
 * through PlayerEnabled. EventEnd restores the enemy's AI, animation and position. If a dialogue
 * starts mid-event, DamageCansel ends it early. _camTween holds the one running shake so that each
 * new shake kills the previous one.
 */
using BehaviorDesigner.Runtime;
using DG.Tweening;
using EasySelect;
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using SensorToolkit;
using Animancer;

public class MokeiDamageEvent : EnemyEventBase
{
    public TriggerSensor sensor;
    public BehaviorTree ai;
    //ダメージイベント中かどうか
    [SerializeField]
    bool isEventPlay = false;

    public Camera damageCamera;
    [SerializeField]
    Vector3 damageCameraInitPos = Vector3.zero;

    public float dmgValue = 5;
    public float downTimeSec = 3.0f;

    public float twDulation = 0.2f;
    public float strength = 1;
    public int tebure = 1;
    public int twRand = 90;

    public ZintaimokeiAI settingdata;

    public AnimancerComponent anim;
    public ClipTransition idleAnim;
    public ClipTransition damageAnim;
    public ClipTransition downAnim;
    public ClipTransition downWaitAnim;

    /// <summary>
    /// Local position from Start. EventEnd restores it after the enemy was parked out of view.
    /// </summary>
    Vector3 defaultPostion;

    private void Awake()
    {
        damageCameraInitPos = damageCamera.transform.localPosition;
        damageCamera.enabled = false;
    }
    void Start()
    {
        // Must be read before any DamageEvent, because DamageEvent overwrites localPosition.
        defaultPostion = gameObject.transform.localPosition;
        //敵が見えて、敵を見たらダメージ
        this.UpdateAsObservable()
            .Where(x=>isEnabled == true)
            .Where(x=>sensor.DetectedObjects.Count > 0)
            .Where(x=>sensor.DetectedObjects[0] == SingletonMonoBehaviour<PlayerStateManager>.Instance.player)
            .Where(x=> SingletonMonoBehaviour<GameManager>.Instance.state == GameManager.GAME_STATE.PLAY || 
            SingletonMonoBehaviour<GameManager>.Instance.state == GameManager.GAME_STATE.TRAP)
            .Where(x=> SingletonMonoBehaviour<PlayerStateManager>.Instance.state == PlayerStateManager.PLAYER_STATE.NOMAL)
            .Where(x=>eventManager.state == EnemyEventManager.EVENT_STATE.NONE)
            .Where(x=>(bool)ai.GetVariable("IsChase").GetValue() == true)
            .Subscribe(x=> {
                // DamageEvent sets the event manager to EVENT and the game to WAIT, so this stream
                // cannot fire again until both return.
                DamageEvent();
            })
            .AddTo(this.gameObject);

        //ダメージ食らってる間に会話が始まったらダメージ解除
        this.UpdateAsObservable()
            .Where(x=>isEventPlay == true)
            .Where(x=>DialogueQuests.NarrativeManager.Get().IsRunning() == true)
            .Subscribe(x=> {
                // Runs every frame while the dialogue runs, until EventEnd clears isEventPlay.
                DamageCansel();
            })
            .AddTo(gameObject);

    }

    public void DamageEvent() {
        //全体のイベントキャンセル
        SingletonMonoBehaviour<BurakuraManager>.Instance.CanselEvent();
        // Clearing the detections keeps the sensor's stale hit on the player from counting again
        // later.
        sensor.DetectedObjects.Clear();
        isEventPlay = true;
        //プレイヤーをイベントに巻き込む
        SingletonMonoBehaviour<PlayerStateManager>.Instance.ControlInvalid();
        SingletonMonoBehaviour<PlayerStateManager>.Instance.playerCamera.enabled = false;
        // Turns the player toward the animated model so the damage camera framing lines up.
        SingletonMonoBehaviour<PlayerStateManager>.Instance.player.transform.LookAt(anim.gameObject.transform);
        SingletonMonoBehaviour<PlayerStateManager>.Instance.StaminaReset();
        SingletonMonoBehaviour<GameManager>.Instance.state = GameManager.GAME_STATE.WAIT;
        damageCamera.enabled = true;
        eventManager.OnEventStart();
        ai.DisableBehavior();
        anim.Play(idleAnim, 0.2f);

        //エネミーを画面内に入らないところに移動させる
        gameObject.transform.localPosition = new Vector3(0, -999999, 0);

        ItemViewChange(false);
    }

    public override void EventCansel()
    {
        // Cancelling ends any running attack through the same closing shake, so the player is
        // handed control back before this event goes quiet.
        AttackEnd();
        isEnabled = false;
    }

    public void AttackStart()
    {
        SingletonMonoBehaviour<EffectManager>.Instance.GlitchStart();
        anim.Play(damageAnim, 0.2f);
    }

    public void AttackEnd()
    {
        // The closing shake's completion restores the player and the game state. The enemy stays
        // parked and in EVENT until EventEnd runs.
        CameraShakeStop();
        anim.Play(downAnim, 0.2f);
        ItemViewChange(true);
    }

    /// <summary>
    /// ダメージを与えるのをやめる
    /// </summary>
    public void DamageCansel()
    {
        //全体のイベントキャンセル
        SingletonMonoBehaviour<BurakuraManager>.Instance.CanselEvent();
        damageCamera.enabled = false;
        // Resets the offset before killing the tween so the camera does not keep a mid-shake
        // displacement.
        damageCamera.transform.localPosition = damageCameraInitPos;
        if (_camTween != null)
        {
            _camTween.Kill(false);
        }
        SingletonMonoBehaviour<EffectManager>.Instance.GlitchEnd();
        EventEnd();
    }

    public void DownWait() {
        anim.Play(downWaitAnim, 0.2f);
    }

    //通常ステートに戻すメソッド
    /// <summary>
    /// イベント終了
    /// </summary>
    public void EventEnd() {
        eventManager.OnEventEnd();
        ai.EnableBehavior();
        // Clears any offset the animated model gained during the damage clips before choosing the
        // next clip.
        ResetEnemyLocalTransform();
        if ((bool)ai.GetVariable("IsChase").GetValue() == true)
        {
            // Resumes the run clip if the behavior tree is still chasing, otherwise the walk clip.
            anim.Play(settingdata.runAnim, 0.2f);
        }
        else {
            anim.Play(settingdata.walkAnim, 0.2f);
        }
        isEventPlay = false;
        //元の位置に敵を戻す
        gameObject.transform.localPosition = defaultPostion;
    }

    /// <summary>
    /// Called only from the completion of the closing shake in CameraShakeStop.
    /// </summary>
    private void PlayerEnabled()
    {
        //ゲームをプレイ状態に
        SingletonMonoBehaviour<GameManager>.Instance.state = GameManager.GAME_STATE.PLAY;
        //プレイヤーを動かせるように
        SingletonMonoBehaviour<PlayerStateManager>.Instance.ControlValid();
        //プレイヤーの視点を画面と同じ向きに
        SingletonMonoBehaviour<PlayerStateManager>.Instance.ResetRot();
        SingletonMonoBehaviour<PlayerStateManager>.Instance.playerCamera.enabled = true;
        damageCamera.enabled = false;
    }

    Tweener _camTween;

    public void CameraShake() {
        // Snapping back first keeps each shake centred on the captured offset rather than on the
        // last shake's end point.
        damageCamera.transform.localPosition = damageCameraInitPos;
        if (_camTween != null)
        {
            _camTween.Kill(false);
        }
        // DOTween arguments are duration, strength, vibrato and randomness. With the defaults this
        // is a 0.2 second shake of strength 1 and vibrato 1.
        _camTween = damageCamera.transform.DOShakePosition(twDulation, strength, tebure, twRand);

        if (SingletonMonoBehaviour<PlayerStateManager>.Instance != null)
        {
            // Every shake call also applies dmgValue, so the number of shakes decides the total
            // damage.
            SingletonMonoBehaviour<PlayerStateManager>.Instance.life.DamageOverride(dmgValue, 1.0f);
        }
    }

    public void CameraShakeStop() {
        damageCamera.transform.localPosition = damageCameraInitPos;
        // This final shake replaces any running tween, so the two never overlap.
        if (_camTween != null)
        {
            _camTween.Kill(false);
        }
        _camTween = damageCamera.transform.DOShakePosition(0.2f, 1, 50, 90);
        _camTween.OnComplete(()=> {
            // The final shake's end restores the camera, returns control to the player and ends
            // the glitch effect, in that order.
            damageCamera.transform.localPosition = damageCameraInitPos;
            if (_camTween != null)
            {
                _camTween.Kill(false);
            }
            PlayerEnabled();
            SingletonMonoBehaviour<EffectManager>.Instance.GlitchEnd();
        });
    }

    /// <summary>
    /// UIを隠す・見せる
    /// </summary>
    /// <param name="isShow"></param>
    public void ItemViewChange(bool isShow)
    {
        // Publishes the message for the inventory view to hide or show itself.
        EasySelectInventoryItemViewChange e = new EasySelectInventoryItemViewChange();
        e.isShow = isShow;
        MessageBroker.Default.Publish(e);
    }

    public void ResetEnemyLocalTransform() {
        // Puts the animated model back at its parent's origin with no rotation.
        anim.gameObject.transform.localEulerAngles = Vector3.zero;
        anim.gameObject.transform.localPosition = Vector3.zero;
    }
}
