/*
 * Calls a method by name through Unity's SendMessage, on either the assigned object or the
 * manager's target as chosen by customTarget.
 */
using UnityEngine;
public class ActionSendMessage : AIAction
{
    public bool customTarget = true;
    public GameObject target;
    public string functionName;
    private void Awake()
    {
        isAsync = false;
    }
    public override bool Exec(AIActionManager manager)
    {
        if(customTarget)
        {
            // DontRequireReceiver means a missing method is ignored instead of logging an error.
            target.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            manager.target.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
        }
        
        return true;
    }

    public override void Rename()
    {
        this.gameObject.name = "ActionSendMessage_" + functionName;
    }


}
