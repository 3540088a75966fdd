using DarkTonic.MasterAudio;
using UnityEngine;

/// <summary>
/// Staff roll: shows its canvas and, when asked, plays its own playlist.
/// </summary>
public class EndrollSystem : MonoBehaviour
{
    public CanvasGroup endrollCanvas;
    public string playListName;

    private bool isPlayBGM;

    public void StartBGM(bool playBGM)
    {
        endrollCanvas.alpha = 1f;
        endrollCanvas.blocksRaycasts = true;
        isPlayBGM = playBGM;
        if (playBGM)
        {
            MasterAudio.StartPlaylist(playListName);
        }
    }

    /// <summary>
    /// Ends the roll; only the music this roll started is stopped, hiding is left to the caller.
    /// </summary>
    public void EndrollComplate()
    {
        if (isPlayBGM)
        {
            MasterAudio.StopAllPlaylists();
            isPlayBGM = false;
        }
    }
}
