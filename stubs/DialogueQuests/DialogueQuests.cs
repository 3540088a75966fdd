// Stand-in for Dialogue & Quests (DialogueQuests): the narrative manager and the dialogue pieces the
// code reads. NarrativeManager.IsReady() is true while a manager is alive; IsRunning() reads the
// manager's `running` flag (no dialogue runs here, so only a caller sets it).
using UnityEngine;

namespace DialogueQuests
{
    public class NarrativeManager : MonoBehaviour
    {
        public bool running;

        static NarrativeManager instance;

        void Awake()
        {
            instance = this;
        }

        public static NarrativeManager Get()
        {
            return instance;
        }

        public static bool IsReady()
        {
            return instance != null;
        }

        public bool IsRunning()
        {
            return running;
        }
    }

    public class DialogueMessage : MonoBehaviour
    {
        public string text;
        public AudioClip audio_clip;
        public AudioSource costomAudioSorce;
    }

    public class DialogueChoice : MonoBehaviour
    {
        public string text;
    }

    public class NarrativeEvent : MonoBehaviour
    {
        public GameObject trigger_target;
    }
}
