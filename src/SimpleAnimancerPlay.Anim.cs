using UnityEngine;
using Animancer;

public partial class SimpleAnimancerPlay
{
    /// <summary>
    /// Base clip on layer 0, the foot blend on layer 1 and the masked blend clip on layer 2.
    /// </summary>
    public void PlayAnim()
    {
        if (baseClip == null)
        {
            return;
        }

        state = anim.Play(baseClip, fadeTime);
        state.Speed = baseClipSpeed;

        if (blendFoot != null)
        {
            anim.Layers[1].SetMask(maskFoot);
            anim.Layers[1].Play(blendFoot, fadeTime);
        }

        if (useBlend && blendClip != null)
        {
            anim.Layers[2].SetMask(mask);
            stateBlend = anim.Layers[2].Play(blendClip, fadeTime);
            stateBlend.Speed = animSpeedBlend;
        }
        else
        {
            anim.Layers[2].StartFade(0, fadeTime);
        }
    }

    /// <summary>
    /// Plays one of randomClip when random play is on.
    /// </summary>
    public void RandomClip()
    {
        if (!setRandomAnim || randomClip == null || randomClip.Length == 0)
        {
            return;
        }

        PlayAnim(randomClip.RandomAt());
    }

    void Update()
    {
        // Speeds set after PlayAnim still reach the clips playing.
        if (state != null)
        {
            state.Speed = baseClipSpeed;
        }
        if (stateBlend != null)
        {
            stateBlend.Speed = animSpeedBlend;
        }
    }
}
