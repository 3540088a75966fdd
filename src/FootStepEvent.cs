/*
 * Plays the named MasterAudio sound group at this transform on each Footstep call while isEnabled;
 * StopSound pauses that group for this transform.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class FootStepEvent : MonoBehaviour
{
    public string footStepSE;
    public float vol = 1;
    public bool isEnabled = true;

    public void Footstep()
    {
        if(isEnabled)
            MasterAudio.PlaySound3DAtTransform(footStepSE, transform, vol);
    }

    public void StopSound()
    {
        MasterAudio.PauseSoundGroupOfTransform(transform, footStepSE);
    }
}
