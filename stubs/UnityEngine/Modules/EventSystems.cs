// Stand-in for UnityEngine.EventSystems.EventSystem: the current event system and the selected object, held only.
// The scene (or the start) must hold an active EventSystem for EventSystem.current to be set.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        private static readonly List<EventSystem> systems = new List<EventSystem>();

        public static EventSystem current => systems.Count > 0 ? systems[0] : null;

        public GameObject currentSelectedGameObject { get; private set; }

        static EventSystem()
        {
            EngineLoop.OnReset += () => systems.Clear();
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            currentSelectedGameObject = selected;
        }

        private void OnEnable()
        {
            systems.Add(this);
        }

        private void OnDisable()
        {
            systems.Remove(this);
        }
    }
}
