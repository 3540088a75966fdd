/*
 * Plays a directional alpha-fade on a sprite through its own material copy. ShowEffect tweens
 * _DirectionalAlphaFadeWidth from 0 to deleteValue over deleteTimeSec, killing any running
 * sequence first, then invokes effectComplateEvent. Start must run first, since Reset and
 * ShowEffect use the copy and the property ID.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using DG.Tweening;

public class KokubanWriteEffect : MonoBehaviour
{
    public Material imgMat;

    public SpriteRenderer sprite;

    public float deleteValue = 10;

    public float deleteTimeSec = 1;

    public float defaultValue;

    Material tmpImgMat;

    int directionalAlphaFadeWidthID;

    Sequence sq;

    public UnityEngine.Events.UnityEvent effectComplateEvent;

    void Start()
    {
        SetMaterial();

        directionalAlphaFadeWidthID = Shader.PropertyToID("_DirectionalAlphaFadeWidth");
        Reset();
    }

    public void Reset()
    {
        tmpImgMat.SetFloat(this.directionalAlphaFadeWidthID, 0);
    }

    public void ShowEffect()
    {
        tmpImgMat.SetFloat(this.directionalAlphaFadeWidthID, 0);

        if (sq != null)
            sq.Kill();

        sq = DOTween.Sequence();

        // With the defaults the width goes from 0 to 10 over 1 second.
        sq.Append(tmpImgMat.DOFloat(deleteValue, this.directionalAlphaFadeWidthID, this.deleteTimeSec));

        sq.OnComplete(() => {

            effectComplateEvent.Invoke();

        });
    }



    public void SetMaterial()
    {
        // Each call makes a fresh copy and assigns it to the sprite renderer.
        tmpImgMat = new Material(imgMat);

        sprite.material = tmpImgMat;
    }




}
