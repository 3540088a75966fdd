/*
 * Drives two materials with DOTween. Start puts the shader float on targetMaterial at showValue
 * and the liquid base colour at liquidBaseColor. Hide tweens the float to hideValue over dulation
 * seconds. ChangeColorLiquid fades the liquid to liquidChangeColorColor over four seconds.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 脳がバラバラになって映像が切り替わるエフェクト
/// </summary>
public class BrainCrashEffect : MonoBehaviour
{
    const string pname = "_DierctionEdgeWidthScale";
    public Material targetMaterial;
    public Color liquidBaseColor;
    public Color liquidChangeColorColor;
    public Material liquidMaterial;
    public float showValue = -1;
    public float hideValue = 1;
    public float dulation = 1;
    public bool isShow = true;

    void Start()
    {
        targetMaterial.SetFloat(pname, showValue);
        liquidMaterial.SetColor("_BaseColor", liquidBaseColor);
    }

    public void ChangeColorLiquid()
    {
        // DOTween changes the local copy through the getter and setter, and OnUpdate writes it
        // into the material each tween step.
        Color color1 = liquidBaseColor;
        DOTween.To(() => color1, (color) => color1 = color, liquidChangeColorColor, 4f)
            .OnUpdate(() => {
                liquidMaterial.SetColor("_BaseColor", color1);
            });
    }

    public void Hide()
    {
        targetMaterial.DOFloat(hideValue, pname, dulation);
    }
}
