/*
 * Stages an enemy hiding spot. SetHidePoint receives a target, snaps it to hidePoint, plays the
 * hide clip, moves the state from NONE to WAIT and publishes this object on MessageBroker. While
 * the state is WAIT, a per-frame subscription counts time and a trigger sensor listens. Detection,
 * loss of detection, the player getting away or a timeout ends the wait, either through ShowEnemy
 * or through a cancel reported to EnemyManager's hideEvent. HideEventEndCheck then finishes the
 * hide, optionally after a rotation tween toward the last path object, and Reset returns the area
 * to NONE so it can be used again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Animancer;
using DG.Tweening;
using SensorToolkit;
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public partial class HideAreaObject : MonoBehaviour
{
    /// <summary>
    /// Chooses what an abandoned or timed-out wait does: WARP cancels the event, while EXEC shows
    /// the enemy anyway.
    /// </summary>
    public enum EVENT_CANSEL_ACTION
    {
        WARP = 0,
        EXEC = 1,
    }

    /// <summary>
    /// Life cycle of one use: NONE until SetHidePoint, WAIT while hidden, COMPLATE after
    /// HideEventComplate and CANSEL after a cancel; Reset brings it back to NONE.
    /// </summary>
    public enum HIDE_STATE
    {
        NONE = 0,
        WAIT = 1,
        SHOW = 2,
        COMPLATE = 3,
        CANSEL = 999,
    }

    [SerializeField] public HIDE_STATE state;
    [SerializeField] public EVENT_CANSEL_ACTION canselAction;

    [SerializeField]public TriggerSensor sensor;
    
    [SerializeField]public Transform hidePoint;//隠れた際に移動する場所
    [SerializeField]public ClipTransition hideClip;
    [SerializeField]public ClipTransition showClip;
    [SerializeField]public ClipTransition rotClip;
    [SerializeField]public ClipTransition twCompClip;

    [SerializeField] public bool lookAtPlayer;
    [SerializeField] public bool hideModel;
    [SerializeField] public bool useMatChange;
    [SerializeField] public bool useTween;
    [SerializeField] public bool isSameRoomNoSelect;
    [SerializeField] public bool inPlayerToHide = false;


    [SerializeField] public string hideAreaName = "HideArea";
    [SerializeField] public bool lightOff = true;

    public EnemyHideEvent.HIDE_MODE hideMode;

    [FormerlySerializedAs("hideEventLine")] public List<GameObject> path;
    [FormerlySerializedAs("twDelay")] [FormerlySerializedAs("twDelayStart")] public float twDelayRot;
    [FormerlySerializedAs("twDelayEnd")] public float twDelayPath;
    
    public float twDulation = 1;
    public float twDulationRot = 0.2f;
    
    [FormerlySerializedAs("pathMode")] public PathType pathType = PathType.CatmullRom;
    public Ease ease = Ease.Linear;
    
    /// <summary>
    /// Seconds a WAIT may last before the cancel action runs; it is compared against waitTimeCount,
    /// which grows only while the state is WAIT.
    /// </summary>
    [FormerlySerializedAs("waitTime")] public float waitTimeSec = 10f;//Sec
    
    [NonSerialized]public DG.Tweening.Tween tw;
    [NonSerialized]public float waitTimeCount = 0;

    /// <summary>
    /// Target given to SetHidePoint; DetectedEvent ignores detections while it is null, and Reset
    /// clears it.
    /// </summary>
    [FormerlySerializedAs("target")] private Transform tmpTarget;
    private AnimancerComponent tmpAnim;
    private AnimancerState tmpState;

    /// <summary>
    /// Percent chance, rolled once in Start, that this area stays enabled; at 100 it is never
    /// disabled, because the roll never exceeds 100.
    /// </summary>
    [SerializeField] public float randomRate = 100f;
    [SerializeField] public bool isEnabled = true;
    
    [SerializeField]public bool isOnce = false;
    [SerializeField]public UnityEvent onHideEvent;
    [SerializeField]public UnityEvent onShowEvent;
    [SerializeField]public UnityEvent onComplateEvent;
    [SerializeField]public UnityEvent onCanselWarpEvent;
    [SerializeField]public UnityEvent onCanselEXECEvent;

    [SerializeField] public Transform debugTarget;
    [SerializeField] public bool debugMode = true;

    private void Start()
    {

        if (SingletonMonoBehaviour<HideAreaManager>.Instance != null)
        {
            SingletonMonoBehaviour<HideAreaManager>.Instance.AddHideArea(this);
        }

        // Example: with randomRate 30, any roll above 30 disables the area, which happens on about
        // 70% of starts.
        if (UnityEngine.Random.Range (0.0f, 100.0f) > randomRate)
        {
            isEnabled = false;
        }


        sensor.OnDetected.AddListener((go,s) => DetectedEvent(go,s));
        sensor.OnLostDetection.AddListener((go,s) => LostEvent(go,s));
        
        // The Where filter runs this per-frame check only in WAIT, so waitTimeCount stops growing
        // once the state leaves WAIT.
        this.UpdateAsObservable()
            .Where(x => state == HIDE_STATE.WAIT)
            .Subscribe(x =>
            {
                waitTimeCount += Time.deltaTime;

                // && binds tighter than ||, so this reads (manager exists and
                // PlayerWithRangeGetAwayIs(2)) or waitTimeCount > waitTimeSec. Example: with
                // waitTimeSec 10, the timeout trips on the first frame after 10 s of waiting.
                if (
                    SingletonMonoBehaviour<EnemyManager>.Instance != null
                    && SingletonMonoBehaviour<EnemyManager>.Instance.PlayerWithRangeGetAwayIs(2)
                    ||waitTimeCount > waitTimeSec
                    )
                {
                    if (canselAction == EVENT_CANSEL_ACTION.WARP)
                    {
                        state = HIDE_STATE.CANSEL;
                        onCanselWarpEvent.Invoke();
                        SingletonMonoBehaviour<EnemyManager>.Instance.hideEvent.HideEventCanlse(this);
                    }
                    else
                    {
                        // EXEC restarts the count, so if the state is still WAIT after ShowEnemy,
                        // the timeout does not fire again on the next frame.
                        this.waitTimeCount = 0;
                        ShowEnemy();
                        onCanselEXECEvent.Invoke();
                    }


                }
            })
            .AddTo(gameObject);
    }

    /// <summary>
    /// Cancels the same way as the WARP timeout, but it also clears isEnabled and does not check
    /// the current state first.
    /// </summary>
    public void EventCanselUnavailable()
    {
        state = HIDE_STATE.CANSEL;
        onCanselWarpEvent.Invoke();
        isEnabled = false;
        SingletonMonoBehaviour<EnemyManager>.Instance.hideEvent.HideEventCanlse(this);
    }
    
    /// <summary>
    /// Sensor callback registered in Start; it acts only during WAIT and only once a target has
    /// been set.
    /// </summary>
    public void DetectedEvent(GameObject go,Sensor s)
    {
        //待機中しか捕捉出来ない
        if (state != HIDE_STATE.WAIT)
        {
            return;
        }

        if( (tmpTarget == null) ) return;
        ShowEnemy();
    }
    
    /// <summary>
    /// Losing a detected object during WAIT also shows the enemy; unlike DetectedEvent, this does
    /// not require tmpTarget.
    /// </summary>
    public void LostEvent(GameObject go,Sensor s)
    {
        //待機中しか捕捉出来ない
        if (state != HIDE_STATE.WAIT)
        {
            return;
        }
        ShowEnemy();
    }

    /// <summary>
    /// Precondition: state is NONE; any other state ignores the call, so a new target cannot take
    /// over an active area until Reset. The wait timer is cleared so the timeout counts from this
    /// call.
    /// </summary>
    public void SetHidePoint(Transform target)
    {
        
        if (state != HIDE_STATE.NONE)
        {
            return;
        }
        
        
        waitTimeCount = 0;
        this.tmpTarget = target;
        tmpTarget.position = this.hidePoint.position;
        tmpTarget.eulerAngles = this.hidePoint.eulerAngles;

        tmpAnim = tmpTarget.GetComponentInChildren<AnimancerComponent>();
        if (tmpAnim != null && hideClip != null)
        {
            // Cross-fades into the hide clip over 0.2 s with foot IK; this is skipped if the
            // target has no Animancer component below it.
            tmpAnim.Play(hideClip, 0.2f).ApplyFootIK = true;
        }
        

        state = HIDE_STATE.WAIT;
        onHideEvent.Invoke();

        // Publishes this object, so MessageBroker subscribers of HideAreaObject learn that a hide
        // has started.
        MessageBroker.Default.Publish(this);
    }

    public void DebugShow()
    {
        if (debugTarget != null)
        {
            SetHidePoint(debugTarget);
        }
    }
    
    /// <summary>
    /// The tween route needs useTween, a clip in twCompClip and the animator captured by
    /// SetHidePoint; otherwise the hide completes at once.
    /// </summary>
    public void HideEventEndCheck()
    {
        if (useTween && twCompClip.Clip != null && tmpAnim != null)
        {

                if( (path.Count > 0) && (tmpTarget != null)) 
                {
                    // Turns the target, after twDelayRot, over twDulationRot seconds to match the
                    // last path object's rotation, starts rotClip as the tween begins, then
                    // continues in TweenComplateAnim. Example: delay 0.5 and duration 0.2 hand off
                    // 0.7 s later.
                    tw = tmpTarget.DORotate(path[path.Count - 1].transform.eulerAngles, twDulationRot)
                        .SetDelay(twDelayRot)
                        .OnStart(
                            () =>
                            {
                                if (rotClip != null)
                                {
                                    tmpState = tmpAnim.Play(rotClip, 0.2f);
                                    tmpState.ApplyFootIK = true;
                                }
                            })
                        .OnComplete(TweenComplateAnim);
                }
                else
                {
                    TweenComplateAnim();       
                }

        }
        else
        {
            HideEventComplate();
        }
    }
    
    /// <summary>
    /// With isOnce set, completing the hide also clears isEnabled.
    /// </summary>
    public void HideEventComplate()
    {

        state = HIDE_STATE.COMPLATE;
        onComplateEvent.Invoke();
        SingletonMonoBehaviour<EnemyManager>.Instance.hideEvent.HideEventComplate(this);

        if (isOnce)
        {
            isEnabled = false;
        }
    }

    /// <summary>
    /// Returns to NONE so SetHidePoint accepts a new target, and drops the cached target and
    /// animation state.
    /// </summary>
    public void Reset()
    {
        state = HIDE_STATE.NONE;
        tmpTarget = null;
        tmpAnim = null;
        tmpState = null;
        waitTimeCount = 0;

        if ((tw != null) && tw.IsPlaying()) 
        {
            // Passing true drives the running tween to its end values before killing it.
            tw.Kill(true);

        }

    }


    /// <summary>
    /// Collects the world positions of the path objects in list order; an empty path yields an
    /// empty array.
    /// </summary>
    public Vector3[] MakePath()
    {
        Vector3[] tmp = new Vector3[path.Count];
        for (int i = 0; i < path.Count; i++)
        {
            var pos = path[i].transform.position;
            tmp[i] = pos;
        }

        return tmp;
    }
}
