/*
 * Sets the tree's shared variables at Start and limits each chase: while the game state is PLAY,
 * time with IsChase true adds up, and the flag is cleared once it passes seekSec. The object
 * destroys itself when the boss-battle message arrives. Init moves it to the ZintaimokeiInitPoint
 * and then activates it.
 */
using UnityEngine;
using UniRx;
using UniRx.Triggers;
using BehaviorDesigner.Runtime;
using Animancer;
using Pathfinding;
using DunGen;

public class ZintaimokeiAI : MonoBehaviour
{
    public float speedWalk = 3f;
    public float speedRun = 5f;

    public float seekSec = 5f;

    public AnimancerComponent anim;
    public AnimationClip idleAnim;
    public AnimationClip walkAnim;
    public AnimationClip runAnim;
    public AnimationClip waitAnim;
    public AnimationClip attackAnim;
    public GameObject player;

    public GameObject sensor;

    public BehaviorTree bt;

    public EnemyEventManager eventManager;
    public DungenCharacter dchara;
    public float chaseTimeCount;

    void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
        SetVars();
        this.UpdateAsObservable().Where(x=>GameManager.Instance.state == GameManager.GAME_STATE.PLAY).Subscribe(x =>
        {
            // GetValue is cast to bool, so IsChase must be a bool variable in the tree.
            if((bool)bt.GetVariable("IsChase").GetValue())
            {    
                chaseTimeCount += Time.deltaTime;
                // With seekSec 5, a chase ends on the first frame past 5 s; the count returns to 0
                // on the next frame without a chase.
                if(chaseTimeCount > seekSec)
                {
                    bt.SetVariableValue("IsChase", false);                    
                }
            } else{
                chaseTimeCount = 0f;
            }

        }).AddTo(this.gameObject);

        // Take(1) reacts only to the first MakinaBossEventData.
        MessageBroker.Default.Receive<MakinaBossEventData>().Take(1).Subscribe(x =>
        {
            Destroy(this.gameObject);
        }).AddTo(this.gameObject);
    }

    public void SetVars()
    {
        bt.SetVariableValue("Anim", anim);
        bt.SetVariableValue("SpeedWalk", speedWalk);
        bt.SetVariableValue("SpeedRun", speedRun);
        bt.SetVariableValue("AnimWalk", walkAnim);
        bt.SetVariableValue("AnimRun", runAnim);
        bt.SetVariableValue("AnimWait", waitAnim);
        bt.SetVariableValue("AnimAttack", attackAnim);
        bt.SetVariableValue("Player", SingletonMonoBehaviour<PlayerStateManager>.Instance.player);
        bt.SetVariableValue("Sensor", sensor);
    }

    public Tile GetCurrentArea()
    {
        return dchara.CurrentTile;
    }

    public void Init()
    {
        ZintaimokeiInitPoint.Instance.SetInitPos(this.gameObject);
        // Position is set before activation, so the object appears at the init point.
        this.gameObject.SetActive(true);
    }
}
