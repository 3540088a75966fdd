// Stand-in for UnityEngine.SceneManagement: scenes are editor data and are not loaded; LoadScene, at the end of
// the frame, destroys the old scene's objects (not DontDestroyOnLoad ones), makes the new scene active and raises
// sceneLoaded, so that the start (or a test) builds that scene's objects in its handler.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Load calls only queue a request together with its AsyncOperation. ProcessLoads handles the
    /// requests in order; for Single mode it first destroys root objects outside the
    /// DontDestroyOnLoad scene, then gives the new scene a fresh handle and makes it active.
    /// </summary>
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        internal int m_Handle;
        internal string m_Name;
        internal int m_BuildIndex;

        internal Scene(int handle, string name, int buildIndex)
        {
            m_Handle = handle;
            m_Name = name;
            m_BuildIndex = buildIndex;
        }

        public string name => m_Name;
        public int buildIndex => m_BuildIndex;
        public int handle => m_Handle;
        public bool isLoaded => m_Handle != 0;

        public bool IsValid() => m_Handle != 0;

        public static bool operator ==(Scene a, Scene b) => a.m_Handle == b.m_Handle;
        public static bool operator !=(Scene a, Scene b) => a.m_Handle != b.m_Handle;
        public override bool Equals(object o) => o is Scene s && s.m_Handle == m_Handle;
        public override int GetHashCode() => m_Handle;
    }

    public static class SceneManager
    {
        // Stand-in: the build settings' scene list (index -> name); the start fills it.
        public static readonly List<string> buildScenes = new List<string>();

        static Scene? s_Active;
        static int s_NextHandle = 1;
        static readonly List<(string name, int index, LoadSceneMode mode, AsyncOperation op)> s_Pending = new List<(string, int, LoadSceneMode, AsyncOperation)>();

        internal static readonly Scene dontDestroyOnLoadScene = new Scene(-1, "DontDestroyOnLoad", -1);

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            if (s_Active == null)
            {
                s_Active = new Scene(s_NextHandle++, buildScenes.Count > 0 ? buildScenes[0] : "", 0);
            }
            return s_Active.Value;
        }

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

        /// <summary>
        /// A name not in buildScenes is still loaded here, with build index -1, whereas Unity logs
        /// an error and loads nothing.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Queue(sceneName, buildScenes.IndexOf(sceneName), mode);

        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single);

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => Queue(NameOf(sceneBuildIndex), sceneBuildIndex, mode);

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => Queue(sceneName, buildScenes.IndexOf(sceneName), mode);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Queue(NameOf(sceneBuildIndex), sceneBuildIndex, LoadSceneMode.Single);

        static string NameOf(int index) => index >= 0 && index < buildScenes.Count ? buildScenes[index] : index.ToString();

        static AsyncOperation Queue(string name, int index, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            s_Pending.Add((name, index, mode, op));
            return op;
        }

        internal static void ProcessLoads()
        {
            while (s_Pending.Count > 0)
            {
                var load = s_Pending[0];
                s_Pending.RemoveAt(0);
                if (load.mode == LoadSceneMode.Single)
                {
                    foreach (GameObject go in EngineLoop.LiveObjects())
                    {
                        if (go.transform.m_Parent == null && go.m_Scene.m_Handle != dontDestroyOnLoadScene.m_Handle && !go.m_Destroyed && !go.m_IsAsset)
                        {
                            EngineLoop.DestroyNow(go);
                        }
                    }
                }
                var scene = new Scene(s_NextHandle++, load.name, load.index);
                if (load.mode == LoadSceneMode.Single)
                {
                    s_Active = scene;
                }
                load.op.Complete();
                sceneLoaded?.Invoke(scene, load.mode);
            }
        }

        // On EngineLoop.Reset: no scene loaded or pending, and no sceneLoaded handlers left.
        internal static void ResetScenes()
        {
            s_Active = null;
            s_Pending.Clear();
            sceneLoaded = null;
        }
    }
}
