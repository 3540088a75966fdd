// Stand-in for UnityEngine.Video.VideoPlayer: nothing is shown; a played clip advances on the engine clock
// (unscaled time) and the player stops at its end unless looping.
using System.Collections.Generic;

namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public double length;
        public double frameRate = 30.0;
    }

    public class VideoPlayer : Behaviour
    {
        private static readonly List<VideoPlayer> playing = new List<VideoPlayer>();

        public VideoClip clip;
        public bool isLooping;
        public double time;
        public bool isPlaying { get; private set; }

        public double length => clip != null ? clip.length : 0.0;
        public ulong frameCount => clip != null ? (ulong)(clip.length * clip.frameRate) : 0UL;
        public long frame => clip != null ? (long)System.Math.Floor(time * clip.frameRate + 1e-6) : -1L;

        static VideoPlayer()
        {
            EngineLoop.OnUpdate += Advance;
            EngineLoop.OnReset += () => playing.Clear();
        }

        public void Play()
        {
            if (clip == null)
            {
                return;
            }
            isPlaying = true;
            if (!playing.Contains(this))
            {
                playing.Add(this);
            }
        }

        public void Stop()
        {
            isPlaying = false;
            time = 0.0;
            playing.Remove(this);
        }

        private static void Advance()
        {
            foreach (VideoPlayer p in playing.ToArray())
            {
                if (p == null || p.clip == null)
                {
                    playing.Remove(p);
                    continue;
                }
                if (!p.isActiveAndEnabled)
                {
                    continue;
                }
                // Playback here always follows unscaled engine time, with nothing decoded. Unity's
                // VideoPlayer instead follows its timeUpdateMode setting, and that setting's
                // game-time mode is scaled by Time.timeScale.
                p.time += Time.unscaledDeltaTime;
                if (p.time >= p.clip.length)
                {
                    if (p.isLooping && p.clip.length > 0.0)
                    {
                        p.time %= p.clip.length;
                    }
                    else
                    {
                        p.Stop();
                    }
                }
            }
        }
    }
}
