/*
 * Deals damage to a collider that enters its trigger, then ignores further entries until reset.
 * Init ensures a trigger collider and a kinematic, gravity-free Rigidbody exist, then subscribes
 * to trigger enters. Each accepted entry spawns hitEffect and passes dmgValue to the player's life
 * or to a DamageReceiveObject. With autoDelete it then destroys this object or customDeleteObject.
 * Reset only clears isHit.
 */
using UnityEngine;
using UniRx;
using UniRx.Triggers;

/// <summary>
/// 対象オブジェクトにダメージを与えるオブジェクト　
/// Collider と Rigidbodyが必要　プリファブ化してオブジェクトごと削除がいい。子オブジェクトだと親も消してしまうから注意
/// autoInit が true はStartで初期化
/// autoInit が false の場合　Colliderのisのtrigger,Rigidbodyのユースグラビティをfalse、Kinematicをtrueにする ※初期化をする事
/// </summary>
public class TakeDamageObject :MonoBehaviour
{
    public Collider col;
    public Rigidbody rig;
    public GameObject hitEffect;
    public float dmgValue = 0;
    public bool autoInit;
    public bool autoDelete = true;//ヒットしたら消えるか
    public bool useCustomDeleteObject;//上記がtrueの時にオリジナル削除オブジェクトを消すか
    public GameObject customDeleteObject;//オリジナル削除オブジェクト
    private bool isHit;

    void Start()
    {
        // Without autoInit, Init must be called explicitly; each call to Init adds another trigger
        // subscription.
        if (autoInit) Init();
    }

    public void Reset()
    {
        isHit = false;
    }

    public void Init()
    {
        isHit = false;
        if (col == null)
        {
            // A SphereCollider is added only when no collider is assigned.
            col = this.gameObject.AddComponent<SphereCollider>();
        }
        col.isTrigger = true;

        if (rig == null)
        {
            rig = this.gameObject.AddComponent<Rigidbody>();
        }
        rig.isKinematic = true;
        rig.useGravity = false;

        // The filter reads isHit on every event, so after a hit, entries are ignored until Reset
        // or Init clears it.
        col.OnTriggerEnterAsObservable()
            .Where(x => !isHit)
            .Subscribe(x => {
                GameObject createObj = Instantiate(hitEffect);
                createObj.transform.position = this.transform.position;
                Debug.Log("ヒット");
                Debug.Log(x.gameObject);
                OnDamage(x);
                if (autoDelete)
                {
                    // With useCustomDeleteObject set but customDeleteObject null, nothing is
                    // destroyed.
                    if(!useCustomDeleteObject) Destroy(this.gameObject);
                    if(useCustomDeleteObject && customDeleteObject != null) Destroy(customDeleteObject);
                }
            }).AddTo(this.gameObject);
    }
    
    void OnDamage(Collider target)
    {
        // The player is matched by reference to the PlayerStateManager's player object.
        if(target.gameObject == SingletonMonoBehaviour<PlayerStateManager>.Instance.player)
        {
            SingletonMonoBehaviour<PlayerStateManager>.Instance.life.Damage(dmgValue);
            isHit = true;
        }
        else if (target.gameObject != null)
        {
            DamageReceiveObject dmg = target.gameObject.GetComponent<DamageReceiveObject>();
            if (dmg != null)
            {
                dmg.TakeDamage(this);
            }

            // Any non-player hit counts, even when the target has no DamageReceiveObject.
            isHit = true;
        }
    }
}
