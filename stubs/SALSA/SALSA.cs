// Stand-in for SALSA LipSync (CrazyMinnow.SALSA): no face animation; Eyes holds blinking on/off,
// SalsaTextSync holds the text it was told to say.
using UnityEngine;

namespace CrazyMinnow.SALSA
{
    public class Eyes : MonoBehaviour
    {
        public bool blinkEnabled = true;
    }

    public class Salsa : MonoBehaviour
    {
    }
}

namespace CrazyMinnow.SALSA.TextSync
{
    public class SalsaTextSync : MonoBehaviour
    {
        public float wordsPerMinute;
        public string text;

        public void Say(string text)
        {
            this.text = text;
        }

        public void Stop()
        {
            text = null;
        }
    }
}
