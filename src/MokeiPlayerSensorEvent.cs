/*
 * Makes the enemy chase the player after its ray sensor spots them, outside its behavior tree. A
 * small state machine drives this: IDLE waits for an obstruction event with a detected player,
 * MOVE re-paths to the player each frame, and WAIT idles before Reset returns control to the
 * behavior tree. stateTimeCount is one shared timer, zeroed on discovery and by StopMove, so MOVE
 * measures seekSec and WAIT measures waitSec from a fresh start.
 */
using BehaviorDesigner.Runtime;
using Pathfinding;
using SensorToolkit;
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using Animancer;

/// <summary>
/// Sensorに反応して攻撃するイベント
/// </summary>
public partial class MokeiPlayerSensorEvent : EnemyEventBase
{
    public ZintaimokeiAI mokei;
    public BehaviorTree ai;
    public AIPath aipath;
    public AnimancerComponent anim;
    public RaySensor sensor;

    public ClipTransition discoverAnim;
    public ClipTransition attackAnim;
    public ClipTransition waitAnim;

    public enum STATE
    {
        IDLE,
        MOVE,
        ATTACK,
        WAIT
    };

    /// <summary>
    /// Only IDLE accepts a new discovery, so a second sighting during a chase or a wait is ignored.
    /// </summary>
    public STATE state;

    public float seekSec = 5.0f;
    public float waitSec = 5.0f;
    public float stateTimeCount;



    private void Start()
    {
        // Fires on the sensor's obstruction event rather than every frame; DiscoverAnim still
        // rechecks the detections for a Player tag.
        sensor.OnObstruction.AsObservable()
            .Where(x => state == STATE.IDLE)
            .Where(x => IsStateExecutableEvent())
            .Where(x => sensor.DetectedObjects.Count > 0)
            .Subscribe(x => {
                DiscoverAnim();
            })
            .AddTo(this.gameObject);

        this.UpdateAsObservable()
            .Where(x => state == STATE.WAIT)
            .Subscribe(x => {
                stateTimeCount += Time.deltaTime;

                // With waitSec 5 at 60 fps, Reset runs on about the 300th frame. While the event
                // is disabled, Reset returns early, the state stays WAIT and this repeats every
                // frame.
                if (stateTimeCount >= waitSec) {
                    Reset();
                }

            })
            .AddTo(this.gameObject);

        this.UpdateAsObservable()
            .Where(x => state == STATE.MOVE)
            .Subscribe(x =>
            {
                stateTimeCount += Time.deltaTime;

                // Arrival is judged only once no path request is pending, so a path still being
                // computed does not count as finished.
                if (aipath.pathPending == false)
                {
                    if (aipath.reachedEndOfPath == true || aipath.hasPath == false)
                    {
                        MoveComplate();
                        return;
                    }
                }
                // The chase gives up after seekSec even if the player is still visible, for
                // example 5 seconds after discovery with the defaults.
                if (stateTimeCount >= seekSec)
                {
                    WaitState();
                    return;
                }

                //プレイヤーが隠れたらやめる
                if (SingletonMonoBehaviour<PlayerStateManager>.Instance.state == PlayerStateManager.PLAYER_STATE.HIDE)
                {
                    WaitState();
                    return;
                }

                // Targets the player's current position every frame, so the path follows a moving
                // player.
                aipath.destination = SingletonMonoBehaviour<PlayerStateManager>.Instance.player.transform.position;
                aipath.SearchPath();

            })
            .AddTo(this.gameObject);

    }

    void DiscoverAnim()
    {
        bool isDiscoverPlayer = false;
        //Sensorにプレイヤーがでぃてくとされていたかの確認
        stateTimeCount = 0;
        // Any detected object tagged Player counts, not only the first; without one the discovery
        // is dropped and state stays IDLE.
        for (int sensor_counter = 0; sensor_counter < sensor.DetectedObjects.Count; sensor_counter++)
        {
            if (sensor.DetectedObjects[sensor_counter].tag == "Player")
            {
                isDiscoverPlayer = true;
                break;
            }
        }

        if (isDiscoverPlayer == false)
        {
            return;
        }

        Debug.Log("DiscoverAnim");
        eventManager.OnEventStart();
        // The true argument to DisableBehavior pauses the behavior tree.
        ai.DisableBehavior(true);
        anim.Play(discoverAnim, 0.5f);
        //移動可能に
        aipath.canSearch = true;
        aipath.canMove = true;
        aipath.maxSpeed = mokei.speedRun;
        // Zero slowdown keeps full run speed up to the player; Reset restores 0.6.
        aipath.slowdownDistance = 0.0f;
        state = STATE.MOVE;

    }

    public void WaitState()
    {
        state = STATE.WAIT;
        // StopMove zeroes stateTimeCount, so the wait is timed from this call.
        StopMove();
        anim.Play(waitAnim, 0.5f);
    }

    public void Reset()
    {
        if(isEnabled == false)
        {
            return;
        }
        // Points the path at the model's current root position so the restored AIPath does not
        // keep heading to the last player position.
        aipath.destination = anim.Animator.rootPosition;
        eventManager.OnEventEnd();
        ai.EnableBehavior();
        aipath.enabled = true;
        aipath.slowdownDistance = 0.6f;
        state = STATE.IDLE;
    }

    public void StopMove()
    {
        stateTimeCount = 0;
        aipath.destination = mokei.gameObject.transform.position;
        aipath.canMove = false;
        aipath.canSearch = false;
        aipath.maxSpeed = 0;
        // Clearing the path and disabling AIPath stop any leftover movement before the wait.
        aipath.SetPath(null, true);
        aipath.enabled = false;
    }
}
