// Stand-in for UnityEngine's audio (AudioSource, AudioClip, AudioListener) and UnityEngine.Audio.AudioMixer.
// No sound is made: a playing source advances its time on the engine clock and stops at the end of its clip.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioListener : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        private static readonly List<AudioSource> playing = new List<AudioSource>();

        public AudioClip clip;
        public bool loop;
        public bool mute;
        public float volume = 1f;
        public float pitch = 1f;
        public float spatialBlend;
        public float time;
        public bool isPlaying { get; private set; }

        static AudioSource()
        {
            EngineLoop.OnUpdate += Advance;
            EngineLoop.OnReset += () => playing.Clear();
        }

        public void Play()
        {
            time = 0f;
            isPlaying = clip != null;
            if (isPlaying && !playing.Contains(this))
            {
                playing.Add(this);
            }
        }

        public void Stop()
        {
            isPlaying = false;
            time = 0f;
            playing.Remove(this);
        }

        private static void Advance()
        {
            foreach (AudioSource s in playing.ToArray())
            {
                if (s == null || s.clip == null)
                {
                    playing.Remove(s);
                    if ((object)s != null)
                    {
                        s.isPlaying = false;
                    }
                    continue;
                }
                if (!s.isActiveAndEnabled)
                {
                    continue;
                }
                s.time += Time.unscaledDeltaTime * s.pitch;
                if (s.time >= s.clip.length)
                {
                    if (s.loop && s.clip.length > 0f)
                    {
                        s.time %= s.clip.length;
                    }
                    else
                    {
                        s.Stop();
                    }
                }
            }
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> values = new Dictionary<string, float>();

        /// <summary>
        /// Any name is accepted and stored, and SetFloat always returns true, whereas Unity returns
        /// false for a name that is not an exposed mixer parameter; GetFloat here returns false for
        /// any name never set.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return values.TryGetValue(name, out value);
        }
    }
}
