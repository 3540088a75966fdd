// Stand-in for Highlight Plus (HighlightPlus): draws nothing; the effect holds whether it is
// highlighted and the profile last loaded into it.
using UnityEngine;

namespace HighlightPlus
{
    public class HighlightEffect : MonoBehaviour
    {
        public bool highlighted;
        public HighlightProfile profile;

        public void ProfileLoad(HighlightProfile profile)
        {
            this.profile = profile;
        }
    }

    public class HighlightProfile : ScriptableObject
    {
    }
}
