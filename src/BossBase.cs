/*
 * Holds the boss's component references. Init plays initClip at start and is reused by
 * BossEventManager.BossResetPos to reset the pose, and OnDead stops the boss by disabling its
 * behavior tree component.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using Pathfinding;
using Ignis;
using Animancer;
using UniRx;

public class BossBase : MonoBehaviour
{
    public BehaviorTree bt;
    public AIPath path;
    public CharacterController cc;
    public AnimancerComponent anim;
    public AnimationClip initClip;
    public FlammableObject fo;

    // Start is called before the first frame update
    void Start()
    {
        Init();
    }

    public void Init()
    {
        anim.Play(initClip);
    }

    public void OnDead()
    {
        bt.enabled = false;
    }
}
