// Stand-in for the Fast Glitch asset's URP renderer feature (FastGlitchUrp, global namespace): draws
// nothing. Create (which URP calls when it sets the feature up; here the start or a test) makes it
// the Instance; the settings pushed into it are held.
using UnityEngine.Rendering.Universal;

public class FastGlitchUrp : ScriptableRendererFeature
{
    public class Settings
    {
        public float ChromaticGlitch;
        public float FrameGlitch;
        public float PixelGlitch;
    }

    public static FastGlitchUrp Instance;

    public Settings settings = new Settings();

    public void Create()
    {
        Instance = this;
    }
}
