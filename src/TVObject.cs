/*
 * Switches a TV between a normal and a noise display object, playing 3D sounds through
 * MasterAudio. currentState makes repeated calls for the same state do nothing.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class TVObject : MonoBehaviour
{
    public enum STATE
    {
        NOMAL,
        NOIZE
    }
    /// <summary>
    /// Defaults to NOMAL, matching what Start shows, so ShowNomalDisplay before any noise call
    /// returns early.
    /// </summary>
    STATE currentState;
    public GameObject displayNomal;
    public GameObject displayNoize;
    public string seSwitch;
    public string seNoize;

    void Start()
    {
        displayNomal.SetActive(true);
        displayNoize.SetActive(false);
    }
    public void ShowNoizeDisplay()
    {
        if (currentState == STATE.NOIZE)
        {
            return;
        }
        // Both sound groups are stopped first so switch sounds never overlap. Only the noise state
        // restarts the noise sound, so returning to normal leaves it silent.
        StopSwitchSE();
        StopNoizeSE();
        displayNomal.SetActive(false);
        displayNoize.SetActive(true);
        MasterAudio.PlaySound3DAtTransform(seSwitch, transform, volumePercentage: 1f);
        MasterAudio.PlaySound3DAtTransform(seNoize, transform, volumePercentage: 1f);
        currentState = STATE.NOIZE;
    }
    public void ShowNomalDisplay()
    {
        if (currentState == STATE.NOMAL)
        {
            return;
        }
        StopSwitchSE();
        StopNoizeSE();
        displayNomal.SetActive(true);
        displayNoize.SetActive(false);

        MasterAudio.PlaySound3DAtTransform(seSwitch, transform, volumePercentage: 1f);
        currentState = STATE.NOMAL;
    }
    // SEの停止
    public void StopNoizeSE() { MasterAudio.StopSoundGroupOfTransform(transform, seNoize); }
    public void StopSwitchSE() { MasterAudio.StopSoundGroupOfTransform(transform, seSwitch); }
}
