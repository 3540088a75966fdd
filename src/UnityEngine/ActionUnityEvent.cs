/*
 * Declared inside the UnityEngine namespace: a synchronous sequence step that invokes its
 * inspector UnityEvent and then lets the sequence continue.
 */
namespace UnityEngine
{
    using UnityEngine.Events;
    public class ActionUnityEvent : AIAction
    {
        public UnityEvent exec;
        public override bool Exec(AIActionManager manager)
        {
            exec.Invoke();
            return true;
        }

        public override void Rename()
        {
            gameObject.name = "ActionUnityEvent";
        }
    }
}
