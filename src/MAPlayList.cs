/*
 * Starts one of two Master Audio playlists, or stops all playlists when isStopSound is set. The
 * stream playlist plays only when useStreamSetting is on and the saved BGM mode setting equals 1;
 * otherwise playListName plays.
 */
using UnityEngine;

public class MAPlayList : MonoBehaviour
{
    public bool useStreamSetting;

    public bool isStopSound;
    public string playListName = "";
    public string playListStreamName = "";

    public void Exec()
    {
        if (isStopSound)
        {
            DarkTonic.MasterAudio.MasterAudio.StopAllPlaylists();
            return;
        }


        if (SingletonMonoBehaviour<GameManager>.Instance.saveData.settingView.GetValue(BRABETROSettingDataBase.CATEGORY.BGMMode) == 1
          && useStreamSetting == true)
        {
            DarkTonic.MasterAudio.MasterAudio.StartPlaylist(playListStreamName);
            return;
        }

        DarkTonic.MasterAudio.MasterAudio.StartPlaylist(playListName);
    }
}
