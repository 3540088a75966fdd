/*
 * Plays or stops one AudioSource, and skips the step if the source is missing.
 */
using UnityEngine;

public class ActionPlaySound : AIAction
{
    public AudioSource source;
    public bool isStopSound;

    public override bool Exec(AIActionManager manager)
    {
        if(source != null)
        {
            if(isStopSound)
            {
                source.Stop();
            }
            else
            {
                // Rewinding to 0 makes each play start from the beginning rather than from where
                // the clip last stopped.
                source.time = 0;
                source.Play();
            }
            
        }
        return true;
    }

    public override void Rename()
    {
        this.gameObject.name = "ActionPlaySound";
    }
}
