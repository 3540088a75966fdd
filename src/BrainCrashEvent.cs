/*
 * Forwards glitch start and end calls to the shared EffectManager instance.
 */
using UnityEngine;

public class BrainCrashEvent : MonoBehaviour
{
    public void GlitchStart() 
    {
        EffectManager.Instance.GlitchStart();
    }

    public void GlitchEnd()
    {
        EffectManager.Instance.GlitchEnd();
    }
}
