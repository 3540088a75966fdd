// Stand-in for Master Audio (DarkTonic.MasterAudio.MasterAudio): plays nothing, remembers what
// plays. PlayedSounds lists every sound group played (in order); a group counts as playing until it
// is stopped, paused or faded out. Playlists: PlayedPlaylists lists every start; the one playing is
// OnlyPlaylistController.PlaylistName ("" when stopped). All of it is cleared on EngineLoop.OnReset.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio : MonoBehaviour
    {
        public static readonly List<string> PlayedSounds = new List<string>();
        public static readonly List<string> PlayedPlaylists = new List<string>();

        static readonly List<KeyValuePair<string, Transform>> playing = new List<KeyValuePair<string, Transform>>();
        static MasterAudio instance;
        static float masterVolumeLevel = 1f;
        static float playlistMasterVolume = 1f;
        internal static string currentPlaylist = "";

        static MasterAudio()
        {
            EngineLoop.OnReset += () =>
            {
                PlayedSounds.Clear();
                PlayedPlaylists.Clear();
                playing.Clear();
                currentPlaylist = "";
                masterVolumeLevel = 1f;
                playlistMasterVolume = 1f;
                PlaylistController.fadeEndTime = -1f;
                PlaylistController.fadeEnd = null;
            };
        }

        void Awake()
        {
            instance = this;
        }

        public static MasterAudio Instance
        {
            get { return instance; }
        }

        public static float MasterVolumeLevel
        {
            get { return masterVolumeLevel; }
            set { masterVolumeLevel = value; }
        }

        public static float PlaylistMasterVolume
        {
            get { return playlistMasterVolume; }
            set { playlistMasterVolume = value; }
        }

        public static PlaylistController OnlyPlaylistController
        {
            get { return PlaylistController.InstanceByName("PlaylistController", true); }
        }

        public static void PlaySound(string sType)
        {
            Play(sType, null);
        }

        public static void PlaySound3DAtTransform(string sType, Transform sourceTrans, float volumePercentage = 1f)
        {
            // volumePercentage is ignored here, while Master Audio plays the group from the
            // transform's position at that share of its volume.
            Play(sType, sourceTrans);
        }

        static void Play(string sType, Transform sourceTrans)
        {
            PlayedSounds.Add(sType);
            playing.Add(new KeyValuePair<string, Transform>(sType, sourceTrans));
        }

        public static bool IsSoundGroupPlaying(string sType)
        {
            return playing.Exists(x => x.Key == sType);
        }

        public static void StopAllOfSound(string sType)
        {
            playing.RemoveAll(x => x.Key == sType);
        }

        public static void FadeOutAllOfSound(string sType, float fadeTime)
        {
            // This stops the group at once and ignores fadeTime, while Master Audio lowers the
            // group's volume over fadeTime before it stops.
            StopAllOfSound(sType);
        }

        public static void StopSoundGroupOfTransform(Transform sourceTrans, string sType)
        {
            playing.RemoveAll(x => x.Key == sType && x.Value == sourceTrans);
        }

        public static void PauseSoundGroupOfTransform(Transform sourceTrans, string sType)
        {
            // This removes the entry as a stop does, so nothing is left to resume, while Master
            // Audio keeps paused sounds so they can be unpaused.
            StopSoundGroupOfTransform(sourceTrans, sType);
        }

        public static void StopAllSoundsOfTransform(Transform sourceTrans)
        {
            playing.RemoveAll(x => x.Value == sourceTrans);
        }

        public static void StopEverything()
        {
            playing.Clear();
            currentPlaylist = "";
        }

        public static void StartPlaylist(string playlistName)
        {
            PlayedPlaylists.Add(playlistName);
            currentPlaylist = playlistName;
        }

        public static void StopPlaylist(string playlistName)
        {
            if (currentPlaylist == playlistName)
            {
                currentPlaylist = "";
            }
        }

        public static void StopAllPlaylists()
        {
            currentPlaylist = "";
        }

        public static void FadePlaylistToVolume(float targetVolume, float fadeTime)
        {
            OnlyPlaylistController.FadeToVolume(targetVolume, fadeTime, null);
        }
    }
}
