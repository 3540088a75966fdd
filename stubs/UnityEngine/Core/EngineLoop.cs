// Stand-in for the Unity player loop: EngineLoop.Step() runs one frame (Time, Start, FixedUpdate, physics messages,
// Update, Invoke, coroutines, LateUpdate, end of frame, destroys and scene loads); EngineLoop.Reset() clears everything.
// Also Time, the object registry and Destroy.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public static float frameTime = 1f / 60f;

        public static event Action OnUpdate;
        public static event Action OnLateUpdate;
        public static event Action OnReset;

        internal class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float repeat;
        }

        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<(Object obj, double due)> s_PendingDestroy = new List<(Object, double)>();
        internal static bool s_InEndOfFrame;

        public static void Step(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        public static void Step()
        {
            Time.Advance(frameTime);
            for (int pass = 0; pass < 8; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in Behaviours())
                {
                    if (!mb.m_Started && mb.m_EnableCalled && !mb.m_Destroyed)
                    {
                        mb.m_Started = true;
                        any = true;
                        Messages.Call(mb, "Start");
                    }
                }
                if (!any)
                {
                    break;
                }
            }
            // FixedUpdate runs exactly once per Step, whatever frameTime and fixedDeltaTime are.
            // Unity instead runs it zero or more times per frame to catch up with accumulated
            // time. Also, Time.deltaTime stays at the frame delta during FixedUpdate here, whereas
            // Unity returns fixedDeltaTime there.
            Broadcast("FixedUpdate");
            Rigidbody.Simulate(Time.deltaTime);
            Physics.SendContactMessages();
            Broadcast("Update");
            RunInvokes();
            RunCoroutines(false);
            OnUpdate?.Invoke();
            Broadcast("LateUpdate");
            OnLateUpdate?.Invoke();
            s_InEndOfFrame = true;
            RunCoroutines(true);
            s_InEndOfFrame = false;
            ProcessDestroys();
            SceneManagement.SceneManager.ProcessLoads();
        }

        public static void Reset()
        {
            for (int pass = 0; pass < 3 && s_Objects.Count > 0; pass++)
            {
                foreach (GameObject go in s_Objects.ToArray())
                {
                    if (!go.m_Destroyed && go.transform.m_Parent == null)
                    {
                        DestroyNow(go);
                    }
                }
            }
            s_Objects.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_PendingDestroy.Clear();
            s_InEndOfFrame = false;
            Time.ResetClock();
            Random.InitState(0);
            Application.quitRequested = false;
            Debug.unityLogger.logEnabled = true;
            Physics.ResetContacts();
            SceneManagement.SceneManager.ResetScenes();
            OnReset?.Invoke();
        }

        internal static IEnumerable<GameObject> LiveObjects() => s_Objects.Where(go => !go.m_Destroyed && !go.transform.root.gameObject.m_IsAsset).ToArray();

        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            foreach (GameObject go in LiveObjects())
            {
                if (!includeInactive && !go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                }
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (!c.m_Destroyed && type.IsInstanceOfType(c))
                    {
                        yield return c;
                    }
                }
            }
        }

        internal static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (!go.m_Destroyed && go.activeInHierarchy)
                {
                    foreach (Component c in go.m_Components)
                    {
                        if (c is MonoBehaviour mb)
                        {
                            list.Add(mb);
                        }
                    }
                }
            }
            return list;
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.m_Started && mb.m_EnableCalled && !mb.m_Destroyed && Messages.Has(mb, message))
                {
                    Messages.Call(mb, message);
                }
            }
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.owner == null)
                {
                    s_Invokes.Remove(e);
                    continue;
                }
                if (Time.timeAsDouble + 1e-6 < e.due || !s_Invokes.Contains(e))
                {
                    continue;
                }
                if (e.repeat > 0f)
                {
                    e.due += e.repeat;
                }
                else
                {
                    s_Invokes.Remove(e);
                }
                Messages.Invoke(e.owner, e.method, null);
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (!c.m_Done && c.Ready(endOfFrame))
                {
                    if (c.m_Owner == null || !c.m_Owner.m_GameObject.activeInHierarchy)
                    {
                        c.Stop();
                    }
                    else
                    {
                        c.Run();
                    }
                }
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_PendingDestroy.Add((obj, Time.timeAsDouble + delay));
        }

        static void ProcessDestroys()
        {
            foreach (var entry in s_PendingDestroy.ToArray())
            {
                if (Time.timeAsDouble + 1e-6 >= entry.due)
                {
                    s_PendingDestroy.Remove(entry);
                    if (entry.obj != null)
                    {
                        DestroyNow(entry.obj);
                    }
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            switch (obj)
            {
                case GameObject go:
                    DestroyGameObject(go);
                    break;
                case Transform t:
                    Debug.LogError("Destroying the transform component is not allowed.");
                    break;
                case Component c:
                    DestroyComponent(c);
                    c.m_GameObject.m_Components.Remove(c);
                    break;
                default:
                    obj.m_Destroyed = true;
                    break;
            }
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go.m_Destroyed)
            {
                return;
            }
            go.DeactivateTree();
            DestroyTree(go);
            go.transform.SetParentRaw(null);
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                DestroyComponent(c);
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                DestroyTree(child.gameObject);
            }
            go.m_Destroyed = true;
            s_Objects.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed)
            {
                return;
            }
            if (c is MonoBehaviour mb)
            {
                mb.Deactivate();
                CancelAll(mb);
                if (mb.m_Awoken)
                {
                    Messages.Call(mb, "OnDestroy");
                }
            }
            c.m_Destroyed = true;
        }

        static void CancelAll(MonoBehaviour mb)
        {
            mb.StopAllCoroutines();
            s_Invokes.RemoveAll(e => (object)e.owner == mb);
        }
    }

    // Stand-in for prefab assets, which the start and tests build in code: a GameObject that is never active in
    // the scene (no messages, not found by Find) and is meant to be given to Instantiate, whose copies are live.
    public static class PrefabAsset
    {
        public static GameObject Create(string name)
        {
            var go = new GameObject(name, false);
            go.m_IsAsset = true;
            return go;
        }
    }

    public static class Time
    {
        static double s_Time;
        static double s_Unscaled;
        internal static double s_Realtime;

        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        public static float time => (float)s_Time;
        public static double timeAsDouble => s_Time;
        public static float unscaledTime => (float)s_Unscaled;

        internal static void Advance(float frame)
        {
            frameCount++;
            unscaledDeltaTime = frame;
            deltaTime = frame * timeScale;
            s_Time += deltaTime;
            s_Unscaled += frame;
            s_Realtime += frame;
        }

        internal static void ResetClock()
        {
            s_Time = 0.0;
            s_Unscaled = 0.0;
            s_Realtime = 0.0;
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}
