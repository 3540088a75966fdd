/*
 * Fires once when a Player-tagged collider enters: it marks itself triggered, then invokes the
 * inspector UnityEvent and pushes itself through trapExecEvent. Unlock sets the same flag without
 * firing, so the trap stays inert from then on.
 */
using UnityEngine;
using UniRx;
using UniRx.Triggers;
using UnityEngine.Events;
using DG.Tweening;

public class EnemyTrapObject : MonoBehaviour
{
    public Subject<EnemyTrapObject> trapExecEvent = new Subject<EnemyTrapObject>();
    bool isExec;

    public UnityEvent execEvent;

    void Start()
    {
        // Adds a trigger sphere and a kinematic, gravity-free Rigidbody only when they are
        // missing, since Unity raises trigger callbacks only if one side has a Rigidbody.
        CreateTrigger();
        this.OnTriggerEnterAsObservable().Where(x => !isExec).Where(x => x.gameObject.tag == "Player").Subscribe(x =>
        {
            Debug.Log("トラップターゲット=" + x.gameObject.tag);
            Exec();
        }).AddTo(this.gameObject);
    }

    public void Unlock()
    {
        isExec = true;
    }

    void Exec()
    {
        // Raising the flag before the events stops a second entry from firing again.
        isExec = true;
        execEvent.Invoke();        
        trapExecEvent.OnNext(this);
    }

    void CreateTrigger()
    {
        if (!this.gameObject.GetComponent<Collider>())
        {
            SphereCollider sphere = this.gameObject.AddComponent<SphereCollider>(); //スフィアコライダー
            sphere.isTrigger = true;
        }

        if (!this.gameObject.GetComponent<Rigidbody>())
        {
            Rigidbody rb = this.gameObject.AddComponent<Rigidbody>();
            rb.isKinematic = true;
            rb.useGravity = false;
        }
    }

    public void DestroyObject()
    {
        Destroy(this.gameObject);
    }
}
