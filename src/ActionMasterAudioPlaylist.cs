/*
 * Starts a named MasterAudio playlist, or fades the playlist out, depending on isStopSound.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class ActionMasterAudioPlaylist : AIAction
{
    public string playListName = "";
    public bool isStopSound;
    public override bool Exec(AIActionManager manager)
    {
        if(isStopSound)
        {
            // Stopping is done as a fade of playlist volume to 0 over 5 seconds.
            MasterAudio.FadePlaylistToVolume(0, 5);
        }
        else
        {
            // Volume is first brought back to full over 0.2 seconds, so a playlist faded out
            // earlier is audible again.
            MasterAudio.FadePlaylistToVolume(1, 0.2f);
            MasterAudio.StartPlaylist(playListName);
        }

        return true;
    }
    public override void Rename()
    {
        if(isStopSound)
        {
            this.gameObject.name = "ActionPlayListStop";
        }
        else
        {
            this.gameObject.name = "ActionPlayList_" + playListName;
        }
        
    }
}
