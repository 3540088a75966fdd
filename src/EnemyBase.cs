/*
 * Per-enemy controller that registers with GameManager, reacts to chase changes read from the
 * behavior tree, and has the enemy grumble at random while chasing. Start sets up three
 * subscriptions tied to this GameObject. The first handles IsChase changes with sounds, voices and
 * BGM switches. The second is a per-frame timer for chase voice lines. The third destroys the
 * enemy on the first MakinaBossEventData message. Start then deactivates the object; StartEnemy
 * later activates the listed objects and enables the tree.
 */
using SensorToolkit;
using UnityEngine;
using BehaviorDesigner.Runtime;
using HighlightPlus;
using DunGen;
using DarkTonic.MasterAudio;
using UnityEngine.Events;
using UniRx;
using UniRx.Triggers;
using System.Collections.Generic;
using System;

public class EnemyBase : MonoBehaviour
{
    public BehaviorTree ai;
    public BlendShapeUtil blendShapeUtil;
    public EnemyEventManager eventManager;
    public EnemyHideEvent hideEvent;
    public HighlightEffect highLight;
    public DungenCharacter dchara;
    public EnemyAnimPlayEvent lostEvent;
    public List<GameObject> startEnabledObject;
    // Start is called before the first frame update
    void Start()
    {
        SingletonMonoBehaviour<GameManager>.Instance.AddEnemy(this);
        // hitorigotoTime and chaseCheck are locals captured by both subscriptions below, so the
        // two subscriptions share them for as long as this enemy lives.
        float hitorigotoTime = UnityEngine.Random.Range(5.0f, 15.0f);
        bool chaseCheck = false;

        // Skip(1) drops the value read on the first check, so only real changes of IsChase trigger
        // the reactions.
        this.ObserveEveryValueChanged(x => isChase)
            .Skip(1)
            .Subscribe(x =>
            {
                if (x)
                {
                    // On discovery the discover sound plays at once, while the BGM change waits 2
                    // s.
                    DelayBGMChange();
                    MasterAudio.PlaySound("DiscoverSE");
                    //発見時
                    if (hideEvent.hideMode == EnemyHideEvent.HIDE_MODE.NOMAL)
                    {
                        SingletonMonoBehaviour<EnemyVoiceManager>.Instance.PlayFound();
                    }

                    // Starting a chase resets the grumble timer to 5–20 s and arms the lost
                    // reaction.
                    hitorigotoTime = UnityEngine.Random.Range(5.0f, 20.0f);
                    chaseCheck = true;
                }
                else
                {
                    //見失ったら
                    if (chaseCheck)
                    {
                        // In the UPDATE1 version, losing the player plays lostEvent's animation
                        // with the lost-cancel voice; otherwise only the lost voice plays.
                        if (SingletonMonoBehaviour<EnemyVersionManager>.Instance.CurrentVersion() == EnemyVersionManager.VERSION.UPDATE1)
                        {
                            lostEvent.PlayAnim();
                            SingletonMonoBehaviour<EnemyVoiceManager>.Instance.PlayLostCanselVoice();
                        }
                        else
                        {
                            SingletonMonoBehaviour<EnemyVoiceManager>.Instance.PlayLost();
                        }

                        chaseCheck = false;
                    }

                    SingletonMonoBehaviour<GameManager>.Instance.BGMChange();
                }

            }).AddTo(this.gameObject);

        // The rest of Start still runs after this line, so the update subscription below is still
        // registered, but its Update-driven code does nothing until the object is active again.
        this.gameObject.SetActive(false);

        this.UpdateAsObservable()
            .Where(x => isChase)
            .Subscribe(x =>
            {
                //ランダムで文句を言う
                hitorigotoTime -= Time.deltaTime;

                if (hitorigotoTime <= 0)
                {
                    // A voice plays only when no enemy event is running. Otherwise the timer stays
                    // at or below zero, and the voice fires on the first frame the event state is
                    // back to NONE. The next interval is 5–15 s.
                    if (eventManager.state == EnemyEventManager.EVENT_STATE.NONE)
                    {
                        if (SingletonMonoBehaviour<PlayerStateManager>.Instance.IsStaminaRecoverMode())
                        {
                            SingletonMonoBehaviour<EnemyVoiceManager>.Instance.PlayChaseStaminaLow();
                        }
                        else
                        {
                            SingletonMonoBehaviour<EnemyVoiceManager>.Instance.PlayChase();
                        }

                        hitorigotoTime = UnityEngine.Random.Range(5.0f, 15.0f);
                    }
                }
            })
            .AddTo(this.gameObject);

        // Take(1) ends the subscription after the first boss-event message, which destroys this
        // enemy.
        MessageBroker.Default.Receive<MakinaBossEventData>()
            .Take(1)
            .Subscribe(_ =>
            {
                Destroy(this.gameObject);
            })
            .AddTo(this.gameObject);
    }

    private void DelayBGMChange()
    {
        Observable.Return(0)
            .Delay(TimeSpan.FromSeconds(2.0f))
            .Subscribe(_ =>
            {
                SingletonMonoBehaviour<GameManager>.Instance.BGMChange();
            }).AddTo(this.gameObject);
    }

    public void StartEnemy()
    {
        for(int i = 0; i < startEnabledObject.Count; i++)
        {
            startEnabledObject[i].SetActive(true);
        }

        ai.EnableBehavior();
    }

    public void SetHighLight(bool val)
    {
        highLight.highlighted = val;
    }

    public Tile GetCurrentArea()
    {
        return dchara.CurrentTile;
    }

    /// <summary>
    /// isChase and isPlayerRun read the tree's shared variables on every access and cast them to
    /// bool, so the tree must define both as booleans.
    /// </summary>
    public bool isChase {
        get
        {
            return (bool)ai.GetVariable("IsChase").GetValue();
        }
    }

    public bool isPlayerRun
    {
        get
        {
            return (bool)ai.GetVariable("IsPlayerRun").GetValue();
        }
    }
}
