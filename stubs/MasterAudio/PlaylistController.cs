// Stand-in for Master Audio's PlaylistController (DarkTonic.MasterAudio): one playlist player.
// InstanceByName finds a live controller of that name, or makes one on a new GameObject.
// PlaylistName is the playlist MasterAudio is playing; FadeToVolume sets the volume and calls back
// once fadeTime has passed on the engine clock.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class PlaylistController : MonoBehaviour
    {
        public float _playlistVolume = 1f;

        static readonly List<PlaylistController> controllers = new List<PlaylistController>();
        internal static float fadeEndTime = -1f;
        internal static Action fadeEnd;

        static PlaylistController()
        {
            EngineLoop.OnUpdate += () =>
            {
                if (fadeEnd != null && Time.unscaledTime >= fadeEndTime)
                {
                    Action callback = fadeEnd;
                    fadeEnd = null;
                    callback();
                }
            };
        }

        void Awake()
        {
            controllers.Add(this);
        }

        public string PlaylistName
        {
            get { return MasterAudio.currentPlaylist; }
        }

        public static PlaylistController InstanceByName(string playlistControllerName, bool errorIfNotFound = true)
        {
            controllers.RemoveAll(x => x == null);
            PlaylistController found = controllers.Find(x => x.name == playlistControllerName);
            if (found == null)
            {
                found = new GameObject(playlistControllerName).AddComponent<PlaylistController>();
            }
            return found;
        }

        public void FadeToVolume(float targetVolume, float fadeTime, Action callback)
        {
            _playlistVolume = targetVolume;
            fadeEnd = callback;
            fadeEndTime = Time.unscaledTime + fadeTime;
        }
    }
}
