// Stand-in for Rewired's Player (Rewired): reads the actions set through VirtualInput. The map
// categories switched with controllers.maps.SetMapsEnabled are kept (IsEnabled reads them back) but
// do not filter the actions.
using System.Collections.Generic;

namespace Rewired
{
    public class Player
    {
        public readonly int id;
        public readonly string name;
        public readonly ControllerHelper controllers = new ControllerHelper();

        public Player(int id, string name)
        {
            this.id = id;
            this.name = name;
        }

        public bool GetButton(string actionName)
        {
            return VirtualInput.Get(actionName).held;
        }

        public bool GetButtonDown(string actionName)
        {
            return VirtualInput.Get(actionName).down;
        }

        public bool GetButtonUp(string actionName)
        {
            return VirtualInput.Get(actionName).up;
        }

        public float GetAxis(string actionName)
        {
            return VirtualInput.Get(actionName).axis;
        }

        public float GetAxisRaw(string actionName)
        {
            // This returns the same value as GetAxis, while Rewired's raw value skips the
            // processing that GetAxis applies.
            return VirtualInput.Get(actionName).axis;
        }

        public class ControllerHelper
        {
            public readonly MapHelper maps = new MapHelper();
        }

        public class MapHelper
        {
            readonly Dictionary<string, bool> categories = new Dictionary<string, bool>();

            public void SetMapsEnabled(bool state, string categoryName)
            {
                categories[categoryName] = state;
            }

            public bool IsEnabled(string categoryName)
            {
                bool state;
                return categories.TryGetValue(categoryName, out state) && state;
            }

            internal void Clear()
            {
                categories.Clear();
            }
        }
    }
}
