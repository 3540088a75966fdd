/*
 * Makes a poster's eyes follow the player through two blend shapes while the player is inside a
 * trigger collider. Entering the trigger turns tracking on and fires discoverEvent if the player
 * is running at that moment. Leaving turns tracking off, and a watcher on isEnabled then zeroes
 * every blend shape. An optional alert light pulses for as long as this object lives.
 */
using UnityEngine;
using UnityEngine.Events;
using UniRx;
using UniRx.Triggers;
using DG.Tweening;

public class LookAtPoster : MonoBehaviour
{
    public SkinnedMeshRenderer mesh;
    public Transform lookStartPos;
    public Transform lookEndPos;
    Transform target;

    public Light alertLight;
    public Collider checkTrigger;
    public UnityEvent discoverEvent;
    public bool isEnabled = true;
    void Start()
    {
        // The field defaults to true but is cleared here, so the eyes stay idle until the trigger
        // is entered.
        isEnabled = false;
        if (target == null)
        {
            target = PlayerStateManager.Instance.player.transform;
        }

        this.UpdateAsObservable()
            .Where(x => isEnabled)
            .Subscribe(x =>
            {
                UpdateEye();
            })
            .AddTo(this.gameObject);

        checkTrigger.OnTriggerEnterAsObservable()
            .Subscribe(x =>
            {
                isEnabled = true;
                // Checked only at the moment of entry; starting to run after entering does not
                // fire the event.
                if (PlayerStateManager.Instance.IsRun)
                {
                    Debug.Log("こら！！走るな！");
                    discoverEvent.Invoke();
                }
            })
            .AddTo(this.gameObject);
        checkTrigger.OnTriggerExitAsObservable()
            .Subscribe(x =>
            {
                isEnabled = false;
            })
            .AddTo(this.gameObject);

        // Polls isEnabled every frame and resets the eyes on each change to false.
        this.ObserveEveryValueChanged(x => isEnabled)
            .Where(x => !x)
            .Subscribe(x =>
            {
                ResetBlendShape();
            })
            .AddTo(this.gameObject);

        if (alertLight != null)
        {
            // 無限ループ
            alertLight.DOIntensity(1f, 1f)
              .SetLoops(-1, LoopType.Yoyo);
        }
    }

    /// <summary>
    /// Projects the player's side-offset and the eye line onto the horizontal plane and scales
    /// their cosine to -100..100. A positive value drives shape 0 and a negative one drives shape
    /// 1. For example, 0.4 gives shape 0 weight 40 and shape 1 weight 0. If either flattened vector
    /// is zero, normalized returns zero and both weights end at 0.
    /// </summary>
    public void UpdateEye()
    {
        Vector3 s_to_diff = lookStartPos.position - lookEndPos.position;
        Vector3 s_to_p_diff = target.position - lookStartPos.position;

        var crossVector = Vector3.Cross(s_to_p_diff, lookStartPos.up);
        var fixVector = new Vector3(s_to_diff.x, 0, s_to_diff.z);
        var fixVectorCross = new Vector3(crossVector.x, 0, crossVector.z);
        var value = Vector3.Dot(fixVector.normalized, fixVectorCross.normalized) * 100;

        // Guards against float rounding just past ±100.
        value = System.Math.Clamp(value, -100, 100);

        if (value < 0)
        {
            mesh.SetBlendShapeWeight(0, 0);
            mesh.SetBlendShapeWeight(1, System.Math.Abs(value));
        }
        else
        {
            mesh.SetBlendShapeWeight(0, System.Math.Abs(value));
            mesh.SetBlendShapeWeight(1, 0);
        }
    }

    public void ResetBlendShape()
    {
        if (mesh != null)
        {
            // Clears every blend shape on the mesh, not only the two that UpdateEye drives.
            for (int i = 0; i < mesh.sharedMesh.blendShapeCount; i++)
            {
                mesh.SetBlendShapeWeight(i, 0);
            }
        }
    }

}
