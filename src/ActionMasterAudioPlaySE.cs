/*
 * Plays a named MasterAudio sound, either positioned at a transform or unpositioned. With
 * isStopSound set, it instead fades every playing instance of that sound out over fadeTime.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class ActionMasterAudioPlaySE : AIAction
{
    public string soundName = "";
    public Transform soundTarget;
    public bool is3DSound = true;
    public bool isStopSound;
    public float fadeTime;
    public override bool Exec(AIActionManager manager)
    {
        if(!isStopSound)
        {
            if(is3DSound)
            {
                // The 3D call places the sound at soundTarget, so it is heard from that
                // transform's position.
                MasterAudio.PlaySound3DAtTransform(soundName, soundTarget);
            }
            else
            {
                MasterAudio.PlaySound(soundName);
            }
        }
        else
        {
            MasterAudio.FadeOutAllOfSound(soundName, fadeTime);
        }
        
        return true;
    }

    public override void Rename()
    {
        this.gameObject.name = "ActionPlaySound_" + soundName;
    }
}
