/*
 * Copies three 0-to-1 glitch strengths into the shared FastGlitchUrp settings each frame and calls
 * Create. Because of ExecuteInEditMode it also runs in the editor, and it does nothing while no
 * instance exists.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;

[ExecuteInEditMode]
public class EditValues : MonoBehaviour
{
    [Range(0f, 1f)]
    public float ChromaticGlitch;
    [Range(0f, 1f)]
    public float FrameGlitch;
    [Range(0f, 1f)]
    public float PixelGlitch;

    void Update()
    {
        if (FastGlitchUrp.Instance == null)
            return;

        FastGlitchUrp.Instance.settings.ChromaticGlitch = ChromaticGlitch;
        FastGlitchUrp.Instance.settings.FrameGlitch = FrameGlitch;
        FastGlitchUrp.Instance.settings.PixelGlitch = PixelGlitch;

        FastGlitchUrp.Instance.Create();
    }
}
