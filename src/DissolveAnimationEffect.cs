/*
 * Swaps materials through matChanger and animates the "_DissolveOffest" vector on every renderer
 * material. Init snaps all of them to startVal; ShowEffectMaterial tweens them together to endVal
 * over matChangeTime and then invokes complateEvent. Init must run first, from Start or by hand,
 * so the effect starts from startVal.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class DissolveAnimationEffect : MonoBehaviour
{
    public MaterialChanger matChanger = default;

    public float matChangeTime = 2.0f;
    public Vector3 startVal = new Vector3(0.0f, -1.5f, 0.0f);
    public Vector3 endVal = new Vector3(0.0f, 1.0f, 0.0f);

    public bool isStartInit = true;

    public UnityEvent complateEvent = default;

    /// <summary>
    /// Holds the running sequence so a later call can kill it.
    /// </summary>
    Sequence sq = default;

    private void Start()
    {
        if(isStartInit)
        {
            Init();
        }
    }

    public void Init()
    {
        matChanger.ChangeMaterial();

        for (int i = 0; i < matChanger.data.Count; i++)
        {
            for (int k = 0; k < matChanger.data[i].renderData.materials.Length; k++)
            {
                // Zero-duration tween sets startVal immediately.
                matChanger.data[i].renderData.materials[k].DOVector(startVal, "_DissolveOffest", 0.0f);
            }
        }
    }

    public void ShowEffectMaterial()
    {
        if (sq != null && sq.IsPlaying())
        {
            // 再生中の場合は強制停止し、最初から再生する
            sq.Kill();
        }

        sq = DOTween.Sequence();
        // Join adds every tween at the sequence start, so all materials move together and the
        // whole effect lasts matChangeTime.
        for (int i = 0; i < matChanger.data.Count; i++)
        {
            for (int k = 0; k < matChanger.data[i].renderData.materials.Length; k++)
            {
                var mat = matChanger.data[i].renderData.materials[k];
                sq.Join(mat.DOVector(endVal, "_DissolveOffest", matChangeTime));
            }
        }

        // Fires once, after every joined tween finishes.
        sq.Play().OnComplete(() =>
        {
            complateEvent.Invoke();
            Debug.Log("ディゾルブインベントおしまい");
        });
    }
}
