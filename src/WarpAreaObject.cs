/*
 * Warps a target. Move, accepted only from NONE, snaps the target to warpPoint and tweens it to
 * warpEndPoint while sounds, a material change, animations and optional effect objects play. A
 * DOTween sequence drives the move, then waits complateDelay before restoring the material,
 * removing the effects and entering WARP_COMPLATE. The object is published on MessageBroker at the
 * start and end of each warp, and ResetState must run before another Move is accepted.
 */
using System;
using Animancer;
using BehaviorDesigner.Runtime;
using DarkTonic.MasterAudio;
using DG.Tweening;
using UniRx;
using UnityEngine;
using Random = UnityEngine.Random;

public class WarpAreaObject : MonoBehaviour
{
    /// <summary>
    /// NONE accepts Move, WARP means a warp is in flight, and WARP_COMPLATE waits for ResetState.
    /// </summary>
    public enum WARP_STATE
    {
        NONE,
        WARP,
        WARP_COMPLATE
    }
    
    [SerializeField]public WARP_STATE state;
    
    [SerializeField] public Transform warpPoint;
    [SerializeField] public Transform warpInitPoint;
    [SerializeField] public Transform warpEndPoint;
    [SerializeField] public float moveTime = 1;
    [SerializeField] public Ease ease = Ease.Linear;
    [SerializeField] public bool useAnim = true;
    [SerializeField] public AnimationClip moveAnim;
    [SerializeField] public AnimationClip moveComplateAnim;

    [SerializeField] public bool useEffect;

    [SerializeField] public GameObject effectObjectPrefab;
    [SerializeField] public GameObject subEffectObjectPrefab;
    
    [SerializeField] public GameObject effectRoot;
    
    
    private GameObject effectObject;
    private GameObject subEffectObject;
    
    [SerializeField] public string warpSE = "WarpSE";
    [SerializeField] public string warpSubSE = "WarpEffectSE";

    [SerializeField] public float complateDelay = 0;

    
    Sequence sq;
    void Start()
    {
        SingletonMonoBehaviour<WarpAreaManager>.Instance.AddWarpArea(this);
        state = WARP_STATE.NONE;
    }

    public GameObject debugTarget;

    public void SetWarpPoint(Transform target)
    {
        target.position = warpPoint.position;
        target.eulerAngles = warpPoint.eulerAngles;
    }


    /// <summary>
    /// Forces NONE first, so the debug target warps even while a warp is running or has finished.
    /// </summary>
    public void DebugMove()
    {
        state = WARP_STATE.NONE;
        Move(debugTarget.transform);
    }
    public void Move(Transform target)
    {
        
        if (state != WARP_STATE.NONE)
        {
           return;
        }
        if (sq != null)
        {
            if (sq.IsPlaying())
            {
                // A still-running sequence is jumped to its end before being killed.
                sq.Kill(true);
            }
        }
        
        // Leftover effects are destroyed first, so the null checks below always instantiate fresh
        // ones under effectRoot.
        RemoveEffect();


        
        sq = DOTween.Sequence();

        state = WARP_STATE.WARP;
        
        // First of two publishes per warp; subscribers can tell them apart by state, which is WARP
        // here and WARP_COMPLATE at the end.
        MessageBroker.Default.Publish(this);

        MasterAudio.PlaySound3DAtTransform(warpSE, warpPoint);
        MasterAudio.PlaySound3DAtTransform(warpSubSE, warpPoint);
        
        
        MaterialChanger mc = target.GetComponentInChildren<MaterialChanger>();
        if (mc != null)
        {
            mc.ChangeMaterial();
        }
        
        AnimancerComponent ac = target.GetComponentInChildren<AnimancerComponent>();
        if (ac != null && useAnim)
        {
            ac.Play(moveAnim, 0.2f);
        }
        
        if (useEffect && effectObjectPrefab != null)
        {
            if (effectObject == null)
            {
                effectObject = Instantiate(effectObjectPrefab, effectRoot.transform);
            }
            
            effectObject.SetActive(true);

        }
        if (useEffect && subEffectObjectPrefab != null)
        {
            if (subEffectObject == null)
            {
                subEffectObject = Instantiate(subEffectObjectPrefab, effectRoot.transform);
            }
            
            subEffectObject.SetActive(true);

        }
        
        // The teleport happens before the tween is built, so the move always starts from
        // warpPoint.
        SetWarpPoint(target);

        // Example: with moveTime 1 and complateDelay 0.5, moveComplateAnim starts at 1 s and the
        // warp finishes at 1.5 s.
        sq
            .Append(target.transform.DOMove(warpEndPoint.transform.position, moveTime).SetEase(ease).OnComplete(
                () =>
                {
                    if (ac != null && useAnim)
                    {
                        ac.Play(moveComplateAnim, 0.2f);
                    }
                }
                ))
            ;
        
            
            sq.AppendInterval(complateDelay);

            sq.OnComplete(() =>
            {
                if (mc != null)
                {
                    mc.ResetMaterial();
                }

                // The effects are hidden here, then destroyed by RemoveEffect below.
                if (useEffect && effectObjectPrefab != null)
                {
                    effectObject.SetActive(false);
          
                }
                
                if (useEffect && subEffectObjectPrefab != null)
                {
                    subEffectObject.SetActive(false);
          
                }
                state = WARP_STATE.WARP_COMPLATE;
                
                RemoveEffect();
                

                MessageBroker.Default.Publish(this);
            });

    }

    public void ResetState()
    {
        // Only a finished warp resets; a call during WARP does nothing.
        if (state == WARP_STATE.WARP_COMPLATE)
        {
            state = WARP_STATE.NONE;
            RemoveEffect();

        }
    }

    /// <summary>
    /// Destroys both effect instances if present and clears the fields; calling it again with
    /// nothing left does nothing.
    /// </summary>
    public void RemoveEffect()
    {
        if (effectObject != null)
        {
            Destroy(effectObject);
        }
        effectObject = null;
        
        if (subEffectObject != null)
        {
            Destroy(subEffectObject);
        }
        subEffectObject = null;
    }
    
}
