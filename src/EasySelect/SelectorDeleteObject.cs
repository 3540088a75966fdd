/*
 * Selectable object that, when interacted with outside an ongoing interaction, fires its
 * completion event and then destroys its GameObject.
 */
using UnityEngine;

namespace EasySelect
{
    public class SelectorDeleteObject : SelectorObject
    {
        public override void InteractStart()
        {
            if (!this.onInteract)
            {
                onInteractComplateEvent.Invoke();
                // 消える
                GameObject.Destroy(this.gameObject);
            }
        }
    }
}
