/*
 * Flickers a MaterialChanger between its default materials and its effect material at random
 * intervals. Each enabled frame adds deltaTime to a timer. When the timer passes nextChangeTime, a
 * change is flagged. The next frame swaps the material, draws a new interval and restarts the
 * timer. ResetMaterial restores the defaults and stops the flicker, and StartEffect resumes it.
 */
using System.Linq;
using UnityEngine;
using UniRx;
using UniRx.Triggers;

public class MaterialChangeEffect : MonoBehaviour
{
    public bool effectEnabled = true;

    public MaterialChanger mc;

    public float nextTimeMinDefault = 0.01f;
    public float nextTimeMaxDefault = 0.2f;
    public float nextTimeMinEffect = 0.2f;
    public float nextTimeMaxEffect = 2.0f;

    private bool isDefaultMaterial = true;

    private bool changeMat = false;

    private float timerCnt = 0;

    private float nextChangeTime = 0;

    // Use this for initialization
    void Start()
    {
        nextChangeTime = Random.Range(nextTimeMinDefault, nextTimeMaxDefault);

        (from x in this.UpdateAsObservable() where effectEnabled select x)
            .Subscribe(x => {
                if (changeMat) {
                    if (isDefaultMaterial) {
                        SetEffectMat();
                        // After switching to the effect material, the wait uses the Default range
                        // (0.01 to 0.2 s by default). After switching back, it uses the Effect
                        // range (0.2 to 2 s).
                        nextChangeTime = Random.Range(nextTimeMinDefault, nextTimeMaxDefault);
                        isDefaultMaterial = false;
                    }else {
                        SetDefaultMat();
                        nextChangeTime = Random.Range(nextTimeMinEffect, nextTimeMaxEffect);
                        isDefaultMaterial = true;
                    }
                    changeMat = false;
                    timerCnt = 0;
                }

                timerCnt += Time.deltaTime;
                // The swap happens on the following update, because changeMat is handled at the
                // top of the callback.
                if(!changeMat && timerCnt > nextChangeTime) {
                    changeMat = true;
                }
            }).AddTo(gameObject);
    }


    public void StartEffect() {
        effectEnabled = true;
    }

    public void SetDefaultMat() {
        ChangeMaterial(true);
    }

    public void SetEffectMat() {
        ChangeMaterial(false);
    }

    public void ChangeMaterial(bool isDefault) {
        if (isDefault) {
            mc.ResetMaterial();
            return;
        }

        mc.ChangeMaterial();
    }

    public void ResetMaterial() {
        SetDefaultMat();
        effectEnabled = false;
    }
}
