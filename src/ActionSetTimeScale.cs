/*
 * Synchronous sequence step that sets Unity's global Time.timeScale to timeScale and finishes at
 * once.
 */
using UnityEngine;

public class ActionSetTimeScale : AIAction
{

    public float timeScale = 1;
    
    void Awake()
    {
        isAsync = false;
    }

    public override bool Exec(AIActionManager manager)
    {
        Time.timeScale = timeScale;
        return true;
    }

    public override void Rename()
    {
        gameObject.name = "ActionSetTimeScale";
    }
}
