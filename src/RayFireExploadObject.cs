/*
 * Makes an object break apart once, on demand, with RayFire. Start finds or adds a RayfireRigid
 * and a RayfireBomb and configures them for runtime demolition started by a method call, with
 * fragments destroyed when they fade. Explode spreads its work over three frames: it removes the
 * collision root and initialises the rigid, demolishes on the next frame, then detonates the bomb
 * and fires onExpload on the frame after.
 */
using RayFire;
using UniRx;
using UnityEngine;
using UnityEngine.Events;

public class RayFireExploadObject : MonoBehaviour
{
    public RayFire.RayfireRigid rayRig;
    public RayFire.RayfireBomb bome;
    public UnityEngine.GameObject collisionRoot;

    public enum EXPLOAD_STATE
    {
        NONE,
        EXPLOAD
    }
    public EXPLOAD_STATE state = EXPLOAD_STATE.NONE;

    public UnityEngine.Events.UnityEvent onExpload;
    // Start is called before the first frame update
    void Start()
    {
        state = EXPLOAD_STATE.NONE;
        InitSetting();
    }


    void InitSetting()
    {
        // Children are searched first; a component is added to this object only when none is
        // found.
        if (rayRig == null)
        {
            rayRig = this.gameObject.GetComponentInChildren<RayFire.RayfireRigid>();
        }
        if (rayRig == null)
        {
            rayRig = this.gameObject.AddComponent<RayFire.RayfireRigid>();
        }
        if (bome == null)
        {
            bome = this.gameObject.GetComponentInChildren<RayFire.RayfireBomb>();
        }
        if (bome == null)
        {
            bome = this.gameObject.AddComponent<RayFire.RayfireBomb>();
        }

        // ByMethod means the rigid stays uninitialised until Explode calls Initialize.
        rayRig.initialization = RayfireRigid.InitType.ByMethod;
        rayRig.simulationType = SimType.Dynamic;
        rayRig.demolitionType = DemolitionType.Runtime;
        rayRig.damage.enable = true;
        rayRig.damage.maxDamage = 100;
        rayRig.fading.onDemolition = true;
        rayRig.fading.fadeType = FadeType.Destroy;

        bome.applyDamage = true;
        bome.damageValue = 100;
    }

    public void Explode()
    {
        // state is never set back to NONE in this class, so every call after the first returns
        // here.
        if (state != EXPLOAD_STATE.NONE)
        {
            return;
        }

        state = EXPLOAD_STATE.EXPLOAD;
        // Steps run one frame apart, and the chain is disposed with this GameObject.
        Observable.Return(0).Do(x =>
        {
            if (collisionRoot != null)
            {
                GameObject.Destroy(collisionRoot);
            }
            rayRig.Initialize();
        }).DelayFrame(1).Do(x =>
        {
            rayRig.Demolish();
        }).DelayFrame(1).Subscribe(x =>
        {
            bome.Explode(0);
            onExpload.Invoke();
        }).AddTo(this.gameObject);
    }

}
