/*
 * Selectable object whose interaction only fires the completion event, and only when it is not
 * already in interaction.
 */
using UnityEngine;

namespace EasySelect
{
    public class SelectorExecuteObject : SelectorObject
    {
        public override void InteractStart()
        {
            if (!this.onInteract)
            {
                onInteractComplateEvent.Invoke();
            }
        }
    }
}
