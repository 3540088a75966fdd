/*
 * Switches the GameManager's control map to loading, default or event input according to mode.
 * With no GameManager present, it returns at once.
 */
using UnityEngine;

public class ActionSetControllerMode : AIAction
{
    /// <summary>
    /// Each value maps to one GameManager call: LOAD to SetControllMapLoading, DEFAULT to
    /// SetControllMapDefault and EVENT to SetControllMapEvent.
    /// </summary>
    public enum MODE
    {
        LOAD,
        DEFAULT,
        EVENT,
    }
    public MODE mode = MODE.DEFAULT;
    private void Awake()
    {
        isAsync = false;
    }
    public override bool Exec(AIActionManager manager)
    {
        if(SingletonMonoBehaviour<GameManager>.Instance == null)
        {
            return true;
        }
        if (mode == MODE.DEFAULT)
        {
            SingletonMonoBehaviour<GameManager>.Instance.SetControllMapDefault();
        }
        else if(mode == MODE.EVENT)
        {
            SingletonMonoBehaviour<GameManager>.Instance.SetControllMapEvent();
        }
        else if (mode == MODE.LOAD)
        {
            SingletonMonoBehaviour<GameManager>.Instance.SetControllMapLoading();
        }

        return true;
    }

    public override void Rename()
    {
        this.gameObject.name = "ActionSetControllerMode";
    }
}
