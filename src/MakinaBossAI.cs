/*
 * Feeds the Behavior Designer tree its shared variables (speeds, animation clips, player and self)
 * and swaps which GameObject the tree sees as "AttackEvent". Init runs at Start and selects the
 * Shot event, while AIStart enables the tree separately. While lookAtPlayer is set, an Update
 * stream turns the boss toward the player on the horizontal plane. PickUpMode replaces the
 * movement clips and sets IsPickup.
 */
using UnityEngine;
using UniRx;
using UniRx.Triggers;
using BehaviorDesigner.Runtime;
using Animancer;
using Pathfinding;
using UnityEngine.Events;

public class MakinaBossAI : MonoBehaviour
{
    public float rotSpeed = 5f;
    public float speedWalk = 3f;
    public float speedRun = 5f;

    public BehaviorTree bt;
    public AIPath path;
    public Collider cc;

    public AnimancerComponent anim;

    public bool lookAtPlayer;

    public AnimationClip idleAnim;
    public AnimationClip walkAnim;
    public AnimationClip runAnim;
    public AnimationClip walkPickAnim;
    public AnimationClip runPickAnim;
    public AnimationClip rotAnim;
    public AnimationClip waitAnim;


    public GameObject AttackEventShot;
    public GameObject AttackEventSenpuki;
    public GameObject AttackEventNino;

    public UnityEvent aiStartEvent;

    void Start()
    {
        Init();

        var tmpvec = Vector3.zero; //自身から目標までのベクトル
        var tmprot = new Quaternion();

        // Skipped each frame until the PlayerStateManager singleton exists.
        this.UpdateAsObservable().Where(x => lookAtPlayer).Where(x=>SingletonMonoBehaviour<PlayerStateManager>.Instance != null).Subscribe(x =>
        {
            tmpvec = SingletonMonoBehaviour<PlayerStateManager>.Instance.player.transform.position - this.transform.position;
            // Zeroing y keeps the turn to yaw only, so the boss does not tilt toward a higher or
            // lower player.
            tmpvec.y = 0;
            tmprot = Quaternion.LookRotation(tmpvec);
            // Slerp by rotSpeed times deltaTime closes a fraction of the gap each frame: at 5 and
            // 60 fps about 8% per frame, so the turn eases in rather than running at a fixed
            // speed.
            this.transform.rotation = Quaternion.Slerp(this.transform.rotation, tmprot, rotSpeed * Time.deltaTime);
        }).AddTo(this.gameObject);
    }

    public void AIStart()
    {
        bt.EnableBehavior();
        aiStartEvent.Invoke();
    }

    public void LookPlayerStart()
    {
        lookAtPlayer = true;
    }

    public void LookPlayerEnd()
    {
        lookAtPlayer = false;
    }

    public void Init()
    {
        SetVars();

        UpdateAttackEventShot();
    }

    /// <summary>
    /// Only disables the tree component; the variables set on it stay as they are.
    /// </summary>
    public void OnDead()
    {
        bt.enabled = false;
    }

    public void SetVars()
    {
        bt.SetVariableValue("Anim", anim);
        bt.SetVariableValue("SpeedWalk", speedWalk);
        bt.SetVariableValue("SpeedRun", speedRun);
        bt.SetVariableValue("AnimWalk", walkAnim);
        bt.SetVariableValue("AnimRun", runAnim);        
        bt.SetVariableValue("AnimWait", waitAnim);
        bt.SetVariableValue("AnimRot", rotAnim);        
        // Requires the PlayerStateManager singleton to exist when Init runs at Start.
        bt.SetVariableValue("Player", SingletonMonoBehaviour<PlayerStateManager>.Instance.player);
        bt.SetVariableValue("Enemy", this.gameObject);
        bt.SetVariableValue("IsPickup", false);
    }

    public void UpdateAttackEventSenpuki()
    {
        bt.SetVariableValue("AttackEvent", AttackEventSenpuki);
    }

    public void UpdateAttackEventShot()
    {
        bt.SetVariableValue("AttackEvent", AttackEventShot);
    }

    public void UpdateAttackEventNinomiya()
    {
        bt.SetVariableValue("AttackEvent", AttackEventNino);
    }

    public void PickUpMode()
    {
        bt.SetVariableValue("AnimRun", runPickAnim);
        bt.SetVariableValue("AnimWalk", walkPickAnim);
        // In pick-up mode AnimRot also gets the walk-pick clip.
        bt.SetVariableValue("AnimRot", walkPickAnim);        
        bt.SetVariableValue("IsPickup", true);
    }
}
