/*
 * Plays or stops a named MasterAudio sound on request. PlaySE does nothing when isEnabled is
 * false. Otherwise it plays in 3D at target when useTarget is set and target is assigned, in 3D at
 * this object otherwise, or as a plain sound when is3DSound is off.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine;

public class MAPlaySE : MonoBehaviour
{
    public string seName;
    public bool is3DSound = true;

    public bool isEnabled = true;

    public bool useTarget = false;

    public Transform target;

    public void PlaySE()
    {
        if (isEnabled == false) return;
        
        var tf = transform;

        if (useTarget && target != null)
        {
            tf = target;
        }

        if (is3DSound)
        {
            MasterAudio.PlaySound3DAtTransform(seName, tf);
        }
        else
        {
            MasterAudio.PlaySound(seName);
        }
    }

    public void StopSE()
    {
        // Stops every playing instance of seName, wherever it was started.
        MasterAudio.StopAllOfSound(seName);
    }
}
