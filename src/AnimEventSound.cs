/*
 * Plays configured sounds through public methods that other components can call. Three methods
 * play a named Master Audio sound in 3D at this object's transform with a per-entry volume.
 * LockerCheckVoice plays an AudioClip through an assigned AudioSource instead. Each entry has its
 * own isEnabled flag, which is checked before anything plays.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using System;

public class AnimEventSound : MonoBehaviour
{
    public SESoundData danger;
    public SESoundDataClip lockerCheck;
    public SESoundData footSetp;
    public SESoundData se;

    public void PlaySE()
    {
        if (se.isEnabled)
        {
            MasterAudio.PlaySound3DAtTransform(se.seName, this.transform, se.vol);
        }
    }

    public void LockerCheckVoice()
    {
        if (lockerCheck.isEnabled)
        {
            // Plays through the assigned AudioSource, not Master Audio.
            lockerCheck.sorce.volume = lockerCheck.vol;
            lockerCheck.sorce.clip = lockerCheck.clip;
            lockerCheck.sorce.Play();
        }
    }

    public void Danger()
    {
        if (danger.isEnabled)
        {
            MasterAudio.PlaySound3DAtTransform(danger.seName, this.transform, danger.vol);
        }
    }

    public void Footstep()
    {
        if (footSetp.isEnabled)
        {
            MasterAudio.PlaySound3DAtTransform(footSetp.seName, this.transform, footSetp.vol);
        }
    }
}

[Serializable]
public class SESoundData
{
    public string seName;
    /// <summary>
    /// Volume given to Master Audio or to the AudioSource; the default of 1 is full volume.
    /// </summary>
    public float vol = 1;
    public bool isEnabled = true;
}

[Serializable]
public class SESoundDataClip
{
    public AudioClip clip;
    public AudioSource sorce;
    public float vol = 1;
    /// <summary>
    /// When false, the matching method returns without playing anything.
    /// </summary>
    public bool isEnabled = true;
}
