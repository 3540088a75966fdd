/*
 * Turns URP renderer features on or off by name on a single renderer data asset; the glitch
 * methods are shortcuts for the feature named GlitchEffect.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;

public class EffectManager : SingletonMonoBehaviour<EffectManager>
{
    public UniversalRendererData forwardRendererData;

    public void GlitchStart()
    {
        SetEffect("GlitchEffect", true);
    }

    public void GlitchEnd()
    {
        SetEffect("GlitchEffect", false);
    }


    public void SetEffect(string targetName, bool val)
    {
        // Every feature whose name matches is toggled, not only the first, and a name with no
        // match changes nothing.
        for(int i = 0; i < forwardRendererData.rendererFeatures.Count; i++)
        {
            ScriptableRendererFeature f = forwardRendererData.rendererFeatures[i];
            if(f.name == targetName)
            {
                f.SetActive(val);
            }
        }
    }
}
