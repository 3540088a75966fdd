// Stand-in for Unity's coroutine machinery and yield instructions (Coroutine, WaitForSeconds, WaitForSecondsRealtime,
// WaitForEndOfFrame, WaitForFixedUpdate, WaitUntil, WaitWhile, CustomYieldInstruction), and the reflection lookup
// of MonoBehaviour messages (Awake, Update, OnTriggerEnter, SendMessage targets, Invoke targets).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        double m_WaitUntil = -1.0;

        public float waitTime;

        public WaitForSecondsRealtime(float time) { waitTime = time; }

        /// <summary>
        /// The clock used here is advanced by the stub's Time by one simulated frame length per
        /// Step, so this waits for a number of stepped frames. Unity measures real wall-clock time
        /// instead.
        /// </summary>
        public override bool keepWaiting
        {
            get
            {
                if (m_WaitUntil < 0.0)
                {
                    m_WaitUntil = Time.s_Realtime + waitTime;
                }
                if (Time.s_Realtime + 1e-6 < m_WaitUntil)
                {
                    return true;
                }
                m_WaitUntil = -1.0;
                return false;
            }
        }

        public override void Reset() { m_WaitUntil = -1.0; }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;

        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }

        public override bool keepWaiting => !m_Predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;

        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }

        public override bool keepWaiting => m_Predicate();
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal string m_MethodName;
        internal bool m_Done;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        object m_Wait;
        int m_WaitFrame;
        bool m_WaitFromEndOfFrame;
        double m_WaitUntil;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_MethodName = methodName;
            m_Stack.Push(routine);
        }

        internal void Stop()
        {
            m_Done = true;
            m_Stack.Clear();
        }

        // Resumes the routine until it yields something to wait for, or ends.
        internal void Run()
        {
            while (!m_Done && m_Stack.Count > 0)
            {
                IEnumerator top = m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (m_Done)
                {
                    return;
                }
                if (!moved)
                {
                    m_Stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    m_Stack.Push(nested);
                    continue;
                }
                m_Wait = y;
                m_WaitFrame = Time.frameCount;
                m_WaitFromEndOfFrame = EngineLoop.s_InEndOfFrame;
                if (y is WaitForSeconds w)
                {
                    m_WaitUntil = Time.timeAsDouble + w.m_Seconds;
                }
                return;
            }
            m_Done = true;
        }

        internal bool Ready(bool endOfFrame)
        {
            switch (m_Wait)
            {
                case WaitForEndOfFrame _:
                    return endOfFrame && (!m_WaitFromEndOfFrame || Time.frameCount > m_WaitFrame);
                case WaitForSeconds _:
                    return !endOfFrame && Time.frameCount > m_WaitFrame && Time.timeAsDouble + 1e-6 >= m_WaitUntil;
                case Coroutine other:
                    return !endOfFrame && other.m_Done;
                case AsyncOperation op:
                    return !endOfFrame && op.isDone;
                // WaitForFixedUpdate has no case of its own and lands here, so it resumes after
                // the next frame's Update. In Unity it resumes right after the next FixedUpdate.
                default:
                    return !endOfFrame && Time.frameCount > m_WaitFrame;
            }
        }
    }

    static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string), MethodInfo> s_Cache = new Dictionary<(Type, string), MethodInfo>();

        public static MethodInfo Find(Type type, string name)
        {
            if (s_Cache.TryGetValue((type, name), out MethodInfo m))
            {
                return m;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && m == null; t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(Flags))
                {
                    if (mi.Name == name && !mi.IsGenericMethodDefinition && mi.GetParameters().Length <= 1)
                    {
                        m = mi;
                        break;
                    }
                }
            }
            s_Cache[(type, name)] = m;
            return m;
        }

        public static void CallPlain(object target, string name)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m != null && m.GetParameters().Length == 0)
            {
                try
                {
                    m.Invoke(target, null);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException ?? e);
                }
            }
        }

        public static bool Has(MonoBehaviour target, string name) => Find(target.GetType(), name) != null;

        // Calls a lifecycle message; a Start that returns IEnumerator runs as a coroutine, as Unity does.
        public static void Call(MonoBehaviour target, string name, object arg = null)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null)
            {
                return;
            }
            object result = Invoke(target, m, arg);
            if (result is IEnumerator routine && target.m_GameObject.activeInHierarchy)
            {
                target.StartCoroutine(routine);
            }
        }

        public static bool SendWithValue(MonoBehaviour target, string name, object value)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null)
            {
                return false;
            }
            object result = Invoke(target, m, value);
            if (result is IEnumerator routine && target.m_GameObject.activeInHierarchy)
            {
                target.StartCoroutine(routine);
            }
            return true;
        }

        public static object Invoke(MonoBehaviour target, string name, object arg)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null)
            {
                Debug.LogError($"Trying to Invoke method: {target.GetType().Name}.{name} couldn't be called.");
                return null;
            }
            return Invoke(target, m, arg);
        }

        static object Invoke(MonoBehaviour target, MethodInfo m, object arg)
        {
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }
    }
}
