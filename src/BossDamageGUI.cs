/*
 * Flashes a damage glow on a material and shakes the camera on each ShowGUI call. Awake resets the
 * glow to hidden. A new call kills a still-playing sequence before building the next one.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class BossDamageGUI : MonoBehaviour
{
    public CanvasGroup bgImg;
    
    public Material dmgMaterial;

    Sequence sq;
    
    void Awake()
    {
        bgImg.alpha = 1;
        dmgMaterial.SetFloat("_FullGlowDissolveFade", 0);
    }

    public void ShowGUI()
    {
        //再生中のtweenを止める
        if (sq != null && sq.IsPlaying() == true) sq.Kill();

        sq = DOTween.Sequence();

        // The glow rises to full in 0.2 s, holds for 1 s, then fades back over 1 s, taking 2.2 s
        // in all.
        sq.Append(dmgMaterial.DOFloat(1, "_FullGlowDissolveFade", 0.2f));
        sq.AppendInterval(1f);
        sq.Append(dmgMaterial.DOFloat(0, "_FullGlowDissolveFade", 1f));
        
        
        
        SingletonMonoBehaviour<CameraShakeManager>.Instance.Shake();
    }
}
