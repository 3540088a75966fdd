/*
 * Runs a Behavior Designer tree for this boss once Init is called, and ends it in an explosion,
 * either when something enters dmgTrigger or five seconds after BomeTimerStart. Expload is guarded
 * by isDead, so whichever comes first wins and the other is ignored. ShowEffectMaterial plays a
 * dissolve on the swapped materials, and DeleteObject destroys the object 60 frames later.
 */
using UnityEngine;
using UniRx;
using UniRx.Triggers;
using BehaviorDesigner.Runtime;
using Animancer;
using Pathfinding;
using DG.Tweening;

public class NinomiyaBossAI : MonoBehaviour
{
    public float matChangeTime = 2f;
    public float rotSpeed = 5f;
    public float speedWalk = 3f;
    public float speedRun = 5f;
    public Subject<NinomiyaBossAI> onShotEvent = new Subject<NinomiyaBossAI>();

    public BehaviorTree bt;
    public AIPath path;
    public Collider cc;
    public MaterialChanger matChanger;
    public AnimancerComponent anim;

    public Collider dmgTrigger;
    public RayFireExploadObject rayfire;
    public GameObject exploadEffect;
    public GameObject exploadPoint;

    public AnimationClip idleAnim;
    public AnimationClip walkAnim;
    public AnimationClip runAnim;
    public AnimationClip rotAnim;
    public AnimationClip waitAnim;

    bool isInit;
    public bool isDead;
    // Start is called before the first frame update
    void Start()
    {
    }

    public void Init()
    {
        // Repeat calls return here, so the tree and the trigger subscription are set up only once.
        if (isInit) return;
        isInit = true;
        SetVars();
        bt.EnableBehavior();

        // Take(1) ends the subscription after the first entry; any collider counts, not only the
        // player.
        dmgTrigger.OnTriggerEnterAsObservable().Take(1).Subscribe(x =>
        {
            Expload();
        }).AddTo(this.gameObject);
    }

    public void ShowEffectMaterial()
    {
        matChanger.ChangeMaterial();

        // The dissolve offset snaps to y -1.5 with a zero-length tween, then tweens to 1.0 over
        // matChangeTime seconds, 2 by default.
        var startOffset = new Vector3(0f, -1.5f, 0f);
        var endOffset = new Vector3(0f, 1.0f, 0f);

        for (int i = 0; i < matChanger.data.Count; i++)
        {
            for (int j = 0; j < matChanger.data[i].renderData.materials.Length; j++)
            {
                var material = matChanger.data[i].renderData.materials[j];
                // The property name must match the shader's Vector property for the tween to have
                // an effect.
                material.DOVector(startOffset, "_DissolveOffest", 0);
                material.DOVector(endOffset, "_DissolveOffest", matChangeTime);
            }
        }
    }

    public void ShowDmgTrigger()
    {
        dmgTrigger.gameObject.SetActive(true);
    }

    public void BomeTimerStart()
    {
        Debug.Log("ボムタイマースタート");
        // Shows the trigger and notifies onShotEvent subscribers before the 5-second fuse starts.
        ShowDmgTrigger();
        onShotEvent.OnNext(this);
        Observable.Timer(System.TimeSpan.FromSeconds(5)).Take(1).Subscribe(x =>
        {
            Expload();
        }).AddTo(this.gameObject);
    }

    void Expload()
    {
        // The steps below run synchronously, so a second call from trigger or timer always sees
        // isDead already set.
        if (isDead) return;


        bt.DisableBehavior();        
        rayfire.Explode();
        ShowEffect();
        isDead = true;
    }

    void ShowEffect()
    {
        var obj = Instantiate(exploadEffect);
        obj.transform.parent = exploadPoint.transform;
        // The chained assignment zeroes both the local position and the local rotation under
        // exploadPoint.
        obj.transform.localPosition = obj.transform.localEulerAngles = Vector3.zero;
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
        bt.SetVariableValue("Player", SingletonMonoBehaviour<PlayerStateManager>.Instance.player);
        bt.SetVariableValue("Enemy", this.gameObject);
        bt.SetVariableValue("IsPickup", false);
    }

    public void DeleteObject()
    {
        // Destruction waits 60 frames, about one second at 60 fps.
        Observable.Return(0).DelayFrame(60).Take(1).Subscribe(x =>
        {
            Destroy(this.gameObject);
        }).AddTo(this.gameObject);
    }
}
