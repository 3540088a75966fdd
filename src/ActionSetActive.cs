/*
 * Shows or hides an object by calling SetActive with isActive, and skips the step if the target is
 * missing. Rename labels the step Show or Hide to match.
 */
using UnityEngine;
using DG.Tweening;

public class ActionSetActive : AIAction
{
    public GameObject setTarget;
    public bool isActive = true;
    private void Awake()
    {
        isAsync = false;
    }
    public override bool Exec(AIActionManager manager)
    {
        if(setTarget != null)
        {
            setTarget.SetActive(isActive);
        }

        return true;
    }

    public override void Rename()
    {
        if(isActive)
        {
            this.gameObject.name = "ActionSetActive_Show";
        }
        else
        {
            this.gameObject.name = "ActionSetActive_Hide";
        }
        
    }
}
