// Stand-in for UnityEngine's Screen, Cursor, Input and QualitySettings: values the game sets and reads back,
// back to their defaults on EngineLoop.Reset.
// Input has no device: the start and tests set keys and mouse buttons with Input.SetKey / Input.SetMouseButton.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FullScreenMode
    {
        ExclusiveFullScreen,
        FullScreenWindow,
        MaximizedWindow,
        Windowed
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
        public static FullScreenMode fullScreenMode = FullScreenMode.FullScreenWindow;
        public static int refreshRate = 60;

        static Screen()
        {
            EngineLoop.OnReset += () => SetResolution(1920, 1080, FullScreenMode.FullScreenWindow, 60);
        }

        public static void SetResolution(int width, int height, FullScreenMode fullscreenMode, int preferredRefreshRate)
        {
            // The new values hold at once here, whereas Unity applies a resolution change only
            // once the current frame ends.
            Screen.width = width;
            Screen.height = height;
            fullScreenMode = fullscreenMode;
            refreshRate = preferredRefreshRate;
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked,
        Confined
    }

    public enum CursorMode
    {
        Auto,
        ForceSoftware
    }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState = CursorLockMode.None;
        public static Texture2D texture;
        public static Vector2 hotspot;

        static Cursor()
        {
            EngineLoop.OnReset += () =>
            {
                visible = true;
                lockState = CursorLockMode.None;
                SetCursor(null, Vector2.zero, CursorMode.Auto);
            };
        }

        /// <summary>
        /// cursorMode is ignored here, whereas Unity uses it to choose between a hardware and a
        /// software cursor.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            Cursor.texture = texture;
            Cursor.hotspot = hotspot;
        }
    }

    public enum KeyCode
    {
        Space = 32
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static readonly HashSet<int> buttonsHeld = new HashSet<int>();

        static Input()
        {
            EngineLoop.OnLateUpdate += () => keysDown.Clear();
            EngineLoop.OnReset += () =>
            {
                keysDown.Clear();
                buttonsHeld.Clear();
            };
        }

        // Stand-in: a key pressed now reads as "down" until the end of the next frame.
        public static void SetKey(KeyCode key)
        {
            keysDown.Add(key);
        }

        // Stand-in: holds or releases a mouse button.
        public static void SetMouseButton(int button, bool held)
        {
            if (held)
            {
                buttonsHeld.Add(button);
            }
            else
            {
                buttonsHeld.Remove(button);
            }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            return buttonsHeld.Contains(button);
        }
    }

    public enum ShadowQuality
    {
        Disable,
        HardOnly,
        All
    }

    public static class QualitySettings
    {
        public static ShadowQuality shadows = ShadowQuality.All;
        public static int masterTextureLimit;
        public static int vSyncCount = 1;

        static QualitySettings()
        {
            EngineLoop.OnReset += () =>
            {
                shadows = ShadowQuality.All;
                masterTextureLimit = 0;
                vSyncCount = 1;
            };
        }
    }
}
