// The entry point through which tests and the start drive the Rewired stand-in (not part of
// Rewired). Press(action): GetButtonDown and GetButton are true during the next engine frame,
// GetButtonUp the frame after. SetButton holds or releases a button (down/up for one frame on the
// change). SetAxis sets what GetAxis and GetAxisRaw return. State ages at EngineLoop.OnLateUpdate
// and is cleared on EngineLoop.OnReset.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public static class VirtualInput
    {
        internal class Action
        {
            public bool held;
            public bool down;
            public bool up;
            public bool releaseAfterFrame;
            public float axis;
        }

        static readonly Dictionary<string, Action> actions = new Dictionary<string, Action>();

        static VirtualInput()
        {
            EngineLoop.OnLateUpdate += EndFrame;
            EngineLoop.OnReset += Clear;
        }

        internal static Action Get(string actionName)
        {
            Action action;
            if (actionName == null || !actions.TryGetValue(actionName, out action))
            {
                action = new Action();
                if (actionName != null)
                {
                    actions[actionName] = action;
                }
            }
            return action;
        }

        public static void Press(string action)
        {
            Action a = Get(action);
            a.down = true;
            a.held = true;
            a.releaseAfterFrame = true;
        }

        public static void SetButton(string action, bool held)
        {
            Action a = Get(action);
            if (held && !a.held)
            {
                a.down = true;
            }
            if (!held && a.held)
            {
                a.up = true;
            }
            a.held = held;
            a.releaseAfterFrame = false;
        }

        public static void SetAxis(string action, float value)
        {
            Get(action).axis = value;
        }

        public static void Clear()
        {
            actions.Clear();
            ReInput.players.GetPlayer(0).controllers.maps.Clear();
        }

        static void EndFrame()
        {
            foreach (Action a in actions.Values)
            {
                a.up = false;
                a.down = false;
                if (a.releaseAfterFrame)
                {
                    a.releaseAfterFrame = false;
                    a.held = false;
                    a.up = true;
                }
            }
        }
    }
}
