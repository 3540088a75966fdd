/*
 * Plays a multi-stage shader dissolve on a set of UI images and texts and reports when it ends.
 * Start gives every image one copy of imgMat and every label one copy of textMat, so animating
 * their shader floats changes only this instance. ShowEffect then drives those floats with one
 * DOTween sequence and posts this component on effectComplateEvent at the end.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using DG.Tweening;

public class GUIDeleteEffect : MonoBehaviour
{
    public Material imgMat;
    public Material textMat;

    public List<Image> imgs;
    public List<Text> labels;

    

    public float deleteValue = 10;

    public float deleteTimeSec = 1;

    public float defaultValue;

    Material tmpImgMat;
    Material tmpTextMat;


    int glitchID;
    int glowDissolveID;
    int hologramFadeID;

    Sequence sq;

    public Subject<GUIDeleteEffect> effectComplateEvent = new Subject<GUIDeleteEffect>();

    void Start()
    {
        // Reset writes to the copies through the property IDs, so SetMaterial and the ID lookups
        // must both run first. ShowEffect likewise needs Start to have run.
        SetMaterial();

        glitchID = Shader.PropertyToID("_GlitchFade");
        glowDissolveID = Shader.PropertyToID("_SourceGlowDissolveFade");
        hologramFadeID = Shader.PropertyToID("_HologramFade");
        Reset();
    }

    public void Reset()
    {
        tmpImgMat.SetFloat(this.glitchID, 0);
        tmpImgMat.SetFloat(this.glowDissolveID, 0);

        tmpTextMat.SetFloat(this.glowDissolveID, 0);
        tmpTextMat.SetFloat(this.hologramFadeID, 0);

    }

    public void ShowEffect()
    {
        tmpImgMat.SetFloat(this.glitchID, 0);
        tmpImgMat.SetFloat(this.glowDissolveID, 0);
        tmpTextMat.SetFloat(this.glowDissolveID, 0);
        tmpTextMat.SetFloat(this.hologramFadeID, 0);

        // A running sequence is killed so two effects never drive the same floats.
        if (sq != null)
            sq.Kill();

        sq = DOTween.Sequence();

        // With the defaults the stages run in order: text hologram to 1 in 0.2 s, image glitch to
        // 0.5 in 0.2 s, a 0.5 s pause, then both dissolves to 10 over 1 s together, 1.9 s in all.
        sq.Append(tmpTextMat.DOFloat(1, this.hologramFadeID, 0.2f));
        sq.Append(tmpImgMat.DOFloat(0.5f, this.glitchID, 0.2f));

        sq.AppendInterval(0.5f);

        sq.Append(tmpImgMat.DOFloat(deleteValue, this.glowDissolveID, this.deleteTimeSec));
        // Join starts the text dissolve alongside the image dissolve instead of after it.
        sq.Join(tmpTextMat.DOFloat(deleteValue, this.glowDissolveID, this.deleteTimeSec));



        sq.OnComplete(() => {
            Debug.Log("エフェクト終了");

            effectComplateEvent.OnNext(this);

        });
    }



    public void SetMaterial()
    {
        // Each call makes new copies and points every image and label at them.
        tmpImgMat = new Material(imgMat);
        tmpTextMat = new Material(textMat);

        for (int i = 0; i < imgs.Count; i++)
        {
            imgs[i].material = tmpImgMat;
        }

        for (int i = 0; i < labels.Count; i++)
        {
            labels[i].material = tmpTextMat;
        }
    }

    void OnDestroy()
    {
        // The copies belong to this instance and go with it.
        Destroy(tmpImgMat);
        Destroy(tmpTextMat);
    }




}
