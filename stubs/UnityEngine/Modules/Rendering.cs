// Stand-in for the render pipeline types the game touches (UnityEngine.Rendering.Volume, URP's renderer data and
// features): holders; nothing is rendered.
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    public class Volume : Behaviour
    {
        public float weight = 1f;
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class ScriptableRendererFeature : ScriptableObject
    {
        public bool isActive { get; private set; } = true;

        public void SetActive(bool active)
        {
            isActive = active;
        }
    }

    public class UniversalRendererData : ScriptableObject
    {
        public List<ScriptableRendererFeature> rendererFeatures = new List<ScriptableRendererFeature>();
    }
}
