/*
 * Decides what happens when a chasing enemy catches the player, choosing one of three outcomes: a
 * present handover when a gift item is selected, a bread-hit knockback when the bread manager is
 * in its eat state, or a regular attack. A per-frame filter in Start calls DamageEvent once the
 * sensor's first detected object is the player and the game, player, event and AI states all allow
 * it. DamageEvent freezes player control, swaps to damageCamera, disables the behavior tree and
 * moves this object far down. The remaining public methods drive the rest of the sequence and
 * share isEventPlay, isBreadHit, defaultPostion and _camTween, and a dialogue starting mid-event
 * ends it early through DamageCansel.
 */
using UnityEngine;

using UniRx;
using UniRx.Triggers;
using System;
using BehaviorDesigner.Runtime;
using Animancer;
using DG.Tweening;
using UnityEngine.Events;
using DarkTonic.MasterAudio;
using SensorToolkit;

//
//プレイヤーへの攻撃処理
//
public class EnemyDamageEvent : EnemyEventBase
{
    /// <summary>
    /// Sound name passed to MasterAudio.PlaySound when a present is handed over.
    /// </summary>
    public string presentSE = "LoveUp";        //プレゼントSE

    /// <summary>
    /// Its first detected object is compared with the player to trigger DamageEvent, and every
    /// DamageEvent branch clears the list so the same contact cannot fire again until the sensor
    /// detects anew.
    /// </summary>
    public TriggerSensor sensor; //トリガーセンサー
    public BehaviorTree ai;     //AI
    /// <summary>
    /// settingdata.data.run and walk are the clips EventEnd resumes with.
    /// </summary>
    public BTSetDataEnemy settingdata;    //セッティングデータ

    /// <summary>
    /// Disabled in Start and enabled by DamageEvent; CameraShake and CameraShakeStop shake its
    /// local position.
    /// </summary>
    public Camera damageCamera;     //ダメージ用カメラ

    public AnimancerComponent anim; //エネミーのアニメーション管理
    public BlendShapeUtil shape;
    public ClipTransition idleAnim;     //待機アニメーション
    public ClipTransition damageAnim;   //攻撃アニメーション
    public ClipTransition downAnim;     //ダウンアニメーション
    public ClipTransition downWaitAnim; //ダウンウエイトアニメーション
    public ClipTransition wakeupAnim;   //起き上がりアニメーション

    public GameObject breadHitEffect;   //食パン命中時のエフェクト

    public UnityEvent onBreadHitEvent;   //食パン命中時のイベント

    /// <summary>
    /// Clip played while the movie letter, fake staff roll or fake bug case holds the attack back
    /// for 3.5 seconds.
    /// </summary>
    public ClipTransition idleMovieLetterAnim;  //迷言した名言の場合
    public EnemyMovieLetterEvent movieLetterEvent;

    public EnemyFakeStaffrollEvent fakeEndrollEvent;

    /// <summary>
    /// Set once the stream-tool event has played, so a later attack with the tool still running
    /// falls through to the other branches.
    /// </summary>
    public bool showOBSEvent;
    public AIActionManager obsActionEvent;

    /// <summary>
    /// Seconds DownWait waits before the wake-up animation; a bread hit waits 1.2 times as long, so
    /// 3.0 becomes 3.6.
    /// </summary>
    public float downTimeSec = 3.0f;

    /// <summary>
    /// Compared before it is incremented, so starting from 0 the first two presents play
    /// presentActionEvent, the third plays presentComplateActionEvent and any later ones play
    /// presentActionEvent again.
    /// </summary>
    public int presentCount;
    public AIActionManager presentActionEvent;
    public AIActionManager presentComplateActionEvent;

    public EnemyHideEvent hideEvent;

    [SerializeField]
    private bool isBreadHit;

    [SerializeField]
    private bool isEventPlay;

    //Tween
    public float twDulation = 0.2f;
    /// <summary>
    /// Together with twDulation above, these feed DOShakePosition in CameraShake as strength,
    /// vibrato (tebure) and randomness in degrees (twRand).
    /// </summary>
    public float strength = 1.0f;
    public int tebure = 1;
    public int twRand = 90;
    /// <summary>
    /// Captured in Start; EventEnd puts this object back here after DamageEvent moved it far below.
    /// </summary>
    private Vector3 defaultPostion;
    /// <summary>
    /// Shake tween shared by CameraShake, CameraShakeStop and DamageCansel; each kills the previous
    /// one before the camera is reused.
    /// </summary>
    private Tweener _camTween;

    /// <summary>
    /// When true, a regular attack plays the stream-tool event every time regardless of
    /// showOBSEvent, unless a movie letter or staff roll is showing or the stream-tool branch is
    /// taken first.
    /// </summary>
    public bool debugOBSMode;

    // Use this for initialization
    void Start()
    {
        // Read before any event can displace the object, since EventEnd restores this value.
        defaultPostion = gameObject.transform.localPosition;
        damageCamera.enabled = false;
        // Once DamageEvent sets GAME_STATE.WAIT and clears the sensor list, this chain stops
        // firing until PlayerEnabled sets PLAY again.
        this.UpdateAsObservable()
                 .Where(x => isEnabled)
                 .Where(x => sensor.DetectedObjects.Count > 0)
                 .Where(x => sensor.DetectedObjects[0] == PlayerStateManager.Instance.player)
                 .Where(x => GameManager.Instance.state == GameManager.GAME_STATE.PLAY ||
                             GameManager.Instance.state == GameManager.GAME_STATE.TRAP)
                 .Where(x => PlayerStateManager.Instance.state == PlayerStateManager.PLAYER_STATE.NOMAL)
                 .Where(x => eventManager.state == EnemyEventManager.EVENT_STATE.NONE)
                 .Where(x => (bool)ai.GetVariable("IsChase").GetValue())
                 .Subscribe(x => DamageEvent())
                 .AddTo(gameObject);

        // DamageCansel ends the event through EventEnd, which clears isEventPlay, so this fires
        // once per event rather than every frame of the dialogue.
        this.UpdateAsObservable()
                .Where(x => isEventPlay)
                .Where(x => DialogueQuests.NarrativeManager.Get().IsRunning())
                .Subscribe(x => DamageCansel())
                .AddTo(gameObject);
    }

    /// <summary>
    /// プレイヤー攻撃イベント
    /// </summary>
    public void DamageEvent()
    {
        // The present check comes first, so holding a gift overrides both the bread state and the
        // attack.
        if (HasPresentItem())
        {
            sensor.DetectedObjects.Clear();
            BurakuraManager.Instance.CanselEvent();
            isEventPlay = true;

            PlayerStateManager.Instance.ControlInvalid();
            PlayerStateManager.Instance.playerCamera.enabled = false;
            PlayerStateManager.Instance.player.transform.LookAt(anim.gameObject.transform);
            GameManager.Instance.state = GameManager.GAME_STATE.WAIT;
            damageCamera.enabled = true;

            eventManager.OnEventStart();
            ai.DisableBehavior();
            // Spawned at this object's position before the move below, so the effect appears where
            // the enemy stood.
            GameObject obj = GameObject.Instantiate(breadHitEffect);
            obj.transform.position = this.transform.position;

            // Moves this object far below its parent; EventEnd restores defaultPostion.
            gameObject.transform.localPosition = new Vector3(0, -999999.0f, 0.0f);

            // Removes the selected gift before presentCount picks which action to play.
            RemovePresentItem();

            if(presentCount == 2)
            {
                Debug.Log("プレゼントイベント完了");
                presentComplateActionEvent.Play();
            }
            else
            {
                presentActionEvent.Play();
            }
            presentCount++;

            MasterAudio.PlaySound(presentSE);
        }
        else
        if (EnemyBreadManager.Instance.state == EnemyBreadManager.BREAD_STATE.EAT)
        {
            Debug.Log("食パンの場合はダメージキャンセルの処理を入れる");
            // Read later by DownWait and cleared by EventEnd.
            isBreadHit = true;
            sensor.DetectedObjects.Clear();
            BurakuraManager.Instance.CanselEvent();
            isEventPlay = true;

            PlayerStateManager.Instance.ControlInvalid();
            PlayerStateManager.Instance.playerCamera.enabled = false;
            PlayerStateManager.Instance.player.transform.LookAt(anim.gameObject.transform);
            GameManager.Instance.state = GameManager.GAME_STATE.WAIT;
            damageCamera.enabled = true;

            eventManager.OnEventStart();
            ai.DisableBehavior();
            GameObject obj = GameObject.Instantiate(breadHitEffect);
            obj.transform.position = this.transform.position;

            gameObject.transform.localPosition = new Vector3(0, -999999.0f, 0.0f);

            // AttackEnd plays the down animation at once and starts the closing camera shake,
            // whose completion hands control back to the player; no attack phase runs in this
            // branch.
            AttackEnd();
            EnemyVoiceManager.Instance.PlayBreadHit();
            EnemyBreadManager.Instance.EatEnd();

            onBreadHitEvent.Invoke();
        }
        else
        {
            // Hidden here; AttackEnd, DamageCansel and the CameraShakeStop completion show it
            // again.
            GameManager.Instance.ReticleVisible(false);
            BurakuraManager.Instance.CanselEvent();
            sensor.DetectedObjects.Clear();
            isEventPlay = true;

            PlayerStateManager.Instance.ControlInvalid();
            PlayerStateManager.Instance.playerCamera.enabled = false;
            PlayerStateManager.Instance.player.transform.LookAt(anim.gameObject.transform);
            // Only the regular attack branch resets stamina.
            PlayerStateManager.Instance.StaminaReset();
            GameManager.Instance.state = GameManager.GAME_STATE.WAIT;
            damageCamera.enabled = true;

            eventManager.OnEventStart();
            ai.DisableBehavior();

            //迷言した名言の場合
            if (movieLetterEvent.state == EnemyMovieLetterEvent.STATE.SHOW ||
                fakeEndrollEvent.state == EnemyFakeStaffrollEvent.STATE.SHOW)
            {
                EnemyVoiceManager.Instance.PlayAttackMovieLetter();
                anim.Play(idleMovieLetterAnim, 0.2f);
                // Take(1) makes the timer fire once, and AddTo drops it if this object is
                // destroyed.
                Observable.Timer(TimeSpan.FromSeconds(3.5f))
                .Take(1)
                .Subscribe(x => {
                    if (movieLetterEvent.state == EnemyMovieLetterEvent.STATE.SHOW)
                    {
                        movieLetterEvent.Hide();
                    }
                    else if(fakeEndrollEvent.state == EnemyFakeStaffrollEvent.STATE.SHOW)
                    {
                        fakeEndrollEvent.Hide();
                    }

                    EnemyVoiceManager.Instance.PlayAttackMovieLetterEnd();

                    // A dialogue may have cancelled the attack during the wait.
                    if (isEventPlay)
                    {
                        AttackStart();
                    }
                }).AddTo(gameObject);
                SportsDayLiveManager.Instance.GoalVoice();
            }else
            //配信動画で動画のツールが起動している
            if (ProcessCheckManager.Instance.IsStreamToolStartUp() && showOBSEvent == false)
            {
                obsActionEvent.Play();
                ProcessCheckManager.Instance.UpdateEventState();
                showOBSEvent = true;
                SportsDayLiveManager.Instance.GoalVoice();
            }
            else if (debugOBSMode)
            {
                obsActionEvent.Play();
                showOBSEvent = true;
                SportsDayLiveManager.Instance.GoalVoice();
            }
            else if(hideEvent.hideMode == EnemyHideEvent.HIDE_MODE.FAKEBUG)
            {
                Debug.Log("フェイクバグイベント");
                EnemyVoiceManager.Instance.PlayAttackFakeBug();
                anim.Play(idleMovieLetterAnim, 0.2f);
                Observable.Timer(TimeSpan.FromSeconds(3.5f))
                .Take(1)
                .Subscribe(x => {
                    if (movieLetterEvent.state == EnemyMovieLetterEvent.STATE.SHOW)
                    {
                        movieLetterEvent.Hide();
                    }
                    else if (fakeEndrollEvent.state == EnemyFakeStaffrollEvent.STATE.SHOW)
                    {
                        fakeEndrollEvent.Hide();
                    }
                    if (isEventPlay)
                    {
                        AttackStart();
                    }
                }).AddTo(gameObject);
            }
            else
            {
                EnemyVoiceManager.Instance.PlayAttack();
                anim.Play(idleAnim, 0.2f);
                SportsDayLiveManager.Instance.GoalVoice();
            }

            // As in the other two branches, this object is sent far below and EventEnd brings it
            // back.
            gameObject.transform.localPosition = new Vector3(0, -999999.0f, 0.0f);

            // Publishes a hide for the inventory item view; AttackEnd publishes the matching show.
            ItemViewChange(false);
        }
    }

    /// <summary>
    /// プレゼントアイテムを所持しているか
    /// </summary>
    /// <returns></returns>
    bool HasPresentItem()
    {
        // Returns false when no slot is selected; otherwise true only for the three listed item
        // IDs.
        bool ret = false;
        var selectItem = EasySelect.EasySelectInventoryCore.Instance.GetSelectSlotItemData();
        if (selectItem != null)
        {
            if (selectItem.itemID == 19 || selectItem.itemID == 24 || selectItem.itemID == 43) ret = true;
        }

        return ret;
    }

    /// <summary>
    /// プレゼントアイテムを消す
    /// </summary>
    void RemovePresentItem()
    {
        var selectItem = EasySelect.EasySelectInventoryCore.Instance.GetSelectSlotItemData();
        if (selectItem != null)
        {
            // Same ID test as HasPresentItem, so calling this without a gift selected does
            // nothing.
            if (selectItem.itemID == 19 || selectItem.itemID == 24 || selectItem.itemID == 43) EasySelect.EasySelectInventoryCore.Instance.RemoveItemEvent(selectItem.itemID, true);
        }
    }

    /// <summary>
    /// 攻撃開始
    /// </summary>
    public void AttackStart()
    {
        // Starts the glitch effect that DamageCansel or the CameraShakeStop completion ends.
        SingletonMonoBehaviour<EffectManager>.Instance.GlitchStart();
        anim.Play(damageAnim, 0.2f);
    }

    /// <summary>
    /// 攻撃終了
    /// </summary>
    public void AttackEnd()
    {
        // Its completion callback restores PLAY state, player control, player camera, glitch and
        // reticle, so those follow about 0.2 seconds after AttackEnd instead of immediately.
        CameraShakeStop();
        anim.Play(downAnim, 0.2f);
        // Shows the inventory item view hidden by the regular attack branch.
        ItemViewChange(true);

        EnemyVoiceManager.Instance.PlayBreadHit();
        GameManager.Instance.ReticleVisible(true);
    }

    /// <summary>
    /// ダメージキャンセル
    /// </summary>
    public void DamageCansel()
    {
        BurakuraManager.Instance.CanselEvent();

        damageCamera.enabled = false;
        // Zeroed along with killing the tween so no shake offset stays on the camera.
        damageCamera.transform.localPosition = Vector3.zero;

        if(_camTween != null)
        {
            _camTween.Kill();
        }

        SingletonMonoBehaviour<EffectManager>.Instance.GlitchEnd();
        GameManager.Instance.ReticleVisible(true);
        // EventEnd resumes the AI and clears isEventPlay, which also stops the per-frame cancel
        // check in Start.
        EventEnd();
    }

    /// <summary>
    /// ダウン待機
    /// </summary>
    public void DownWait()
    {
        anim.Play(downWaitAnim, 0.2f);
        // Both paths wait, then reset the model transform, play the wake-up clip and reset blend
        // shapes; only the voice and the delay differ.
        if (!isBreadHit)
        {
            EnemyVoiceManager.Instance.PlayAtkDown();
            Observable.Return(0).Delay(TimeSpan.FromSeconds(downTimeSec))
            .Subscribe(_ =>
            {
                ResetEnemyLocalTransform();
                anim.Play(wakeupAnim, 0.2f);
                EnemyVoiceManager.Instance.ResetShape();
            })
            .AddTo(gameObject);
        }
        else
        {
            EnemyVoiceManager.Instance.PlayBreadHitDown();
            Observable.Return(0).Delay(TimeSpan.FromSeconds(downTimeSec*1.2f))
            .Subscribe(_ =>
            {
                ResetEnemyLocalTransform();
                anim.Play(wakeupAnim, 0.2f);
                EnemyVoiceManager.Instance.ResetShape();
            })
            .AddTo(gameObject);
        }
    }

    /// <summary>
    /// イベント終了
    /// </summary>
    public void EventEnd()
    {
        eventManager.OnEventEnd();
        ai.EnableBehavior();

        ResetEnemyLocalTransform();
        // Resumes running or walking depending on whether the behavior tree still has IsChase set.
        if ((bool)ai.GetVariable("IsChase").GetValue())
        {
            anim.Play(settingdata.data.run, 0.2f);
        }
        else
        {
            anim.Play(settingdata.data.walk, 0.2f);
        }

        isEventPlay = false;
        isBreadHit = false;
        // Undoes the far-below placement made by DamageEvent.
        gameObject.transform.localPosition = defaultPostion;

    }

    void PlayerEnabled()
    {
        // Runs from the CameraShakeStop completion and gives back play state, control and the
        // player camera.
        GameManager.Instance.state = GameManager.GAME_STATE.PLAY;
        PlayerStateManager.Instance.ControlValid();
        PlayerStateManager.Instance.ResetRot();
        PlayerStateManager.Instance.playerCamera.enabled = true;
        damageCamera.enabled = false;

    }

    public void CameraShake()
    {
        // Resetting before starting a new shake keeps offsets from piling up when an earlier shake
        // is cut short.
        damageCamera.transform.localPosition = Vector3.zero;
        if (_camTween != null)
        {
            _camTween.Kill();
        }

        // Last two arguments turn snapping off and fade the shake out over its duration.
        _camTween = damageCamera.transform.DOShakePosition(
            twDulation, strength, tebure, twRand, false, true);

        if(SingletonMonoBehaviour<PlayerStateManager>.Instance != null)
        {
            // Each call deals 5 damage to the player's life, so the number of shakes sets the
            // total damage.
            SingletonMonoBehaviour<PlayerStateManager>.Instance.life.Damage(5.0f);
        }
    }

    public void CameraShakeStop()
    {
        damageCamera.transform.localPosition = Vector3.zero;
        if (_camTween != null)
        {
            _camTween.Kill();
        }
        // Fixed closing shake of 0.2 seconds, strength 1, vibrato 50 and randomness 90,
        // independent of the public tween fields.
        _camTween = damageCamera.transform.DOShakePosition(0.2f, 1.0f, 50, 90, false, true);
        _camTween.OnComplete(() =>
        {
            damageCamera.transform.localPosition = Vector3.zero;
            _camTween.Kill();
            PlayerEnabled();
            SingletonMonoBehaviour<EffectManager>.Instance.GlitchEnd();
            GameManager.Instance.ReticleVisible(true);
        });
    }

    /// <summary>
    /// アイテム表示切り替え
    /// </summary>
    /// <param name="isShow"></param>
    public void ItemViewChange(bool isShow)
    {
        // Broadcast on MessageBroker.Default instead of calling the inventory directly, carrying
        // only isShow.
        EasySelect.EasySelectInventoryItemViewChange change = new EasySelect.EasySelectInventoryItemViewChange();
        change.isShow = isShow;
        MessageBroker.Default.Publish(change);
    }

    public void ResetEnemyLocalTransform()
    {
        // Clears any rotation and offset left on the model; DownWait and EventEnd both rely on it.
        anim.gameObject.transform.localEulerAngles = Vector3.zero;
        anim.gameObject.transform.localPosition = Vector3.zero;
    }
}
