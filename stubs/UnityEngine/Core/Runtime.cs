// Stand-in for UnityEngine's runtime services: Debug (printing to the console), Application, Random,
// LayerMask, ScriptableObject and AsyncOperation.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Debug's log methods all pass through Write, which prints only while unityLogger.logEnabled
    /// is true; Application, Random and LayerMask keep static state shared across the process.
    /// </summary>
    public interface ILogger
    {
        bool logEnabled { get; set; }
    }

    sealed class ConsoleLogger : ILogger
    {
        public bool logEnabled { get; set; } = true;
    }

    public static class Debug
    {
        public static ILogger unityLogger { get; } = new ConsoleLogger();

        static void Write(string kind, object message)
        {
            if (unityLogger.logEnabled)
            {
                Console.WriteLine(kind == null ? $"{message}" : $"{kind}: {message}");
            }
        }

        public static void Log(object message) => Write(null, message);
        /// <summary>
        /// Unity uses the context to link the message to an object; it is ignored here.
        /// </summary>
        public static void Log(object message, Object context) => Write(null, message);
        public static void LogWarning(object message) => Write("Warning", message);
        public static void LogWarning(object message, Object context) => Write("Warning", message);
        public static void LogError(object message) => Write("Error", message);
        public static void LogError(object message, Object context) => Write("Error", message);
        public static void LogException(Exception exception) => Write("Exception", exception);
    }

    public enum SystemLanguage
    {
        English = 10,
        Japanese = 22
    }

    public static class Application
    {
        static string s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "UnityStandIn", "persistent");

        // Stand-in: the start and the tests point this at a folder of their own.
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(s_PersistentDataPath);
                return s_PersistentDataPath;
            }
            set { s_PersistentDataPath = value; }
        }

        public static string dataPath { get; set; } = AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static string version { get; set; } = "1.0";
        public static bool isPlaying => true;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Japanese;
        public static int targetFrameRate { get; set; } = -1;

        // Stand-in: Quit only records that it was asked for.
        public static bool quitRequested { get; set; }

        public static void Quit()
        {
            quitRequested = true;
        }
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 0, so runs repeat the same sequence unless InitState is called, whereas
        /// Unity seeds randomly at startup.
        /// </summary>
        static System.Random s_Random = new System.Random(0);

        public static void InitState(int seed)
        {
            s_Random = new System.Random(seed);
        }

        public static int Range(int min, int max) => max > min ? s_Random.Next(min, max) : min;

        /// <summary>
        /// NextDouble never reaches 1, so max is never returned here, although Unity's float Range
        /// includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (max - min) * (float)s_Random.NextDouble();

    }

    public struct LayerMask
    {
        static readonly List<string> s_Names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int mask) => new LayerMask { value = mask };

        // Stand-in: the project's own layer names get the next free numbers, as a project's tag manager would.
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
            {
                return -1;
            }
            int i = s_Names.IndexOf(layerName);
            if (i < 0 && s_Names.Count < 32)
            {
                s_Names.Add(layerName);
                i = s_Names.Count - 1;
            }
            return i;
        }

        public static string LayerToName(int layer) => layer >= 0 && layer < s_Names.Count ? s_Names[layer] : "";

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int l = NameToLayer(n);
                if (l >= 0)
                {
                    mask |= 1 << l;
                }
            }
            return mask;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(string className)
        {
            foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = a.GetTypes();
                }
                catch (System.Reflection.ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type t in types)
                {
                    if (t == null)
                    {
                        continue;
                    }
                    if (t.Name == className && typeof(ScriptableObject).IsAssignableFrom(t) && !t.IsAbstract)
                    {
                        return CreateInstance(t);
                    }
                }
            }
            Debug.LogError($"Instance of {className} couldn't be created because there is no script with that name.");
            return null;
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            Cloner.InitSerializedFields(so);
            Messages.CallPlain(so, "Awake");
            Messages.CallPlain(so, "OnEnable");
            return so;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress => isDone ? 1f : 0f;
        /// <summary>
        /// SceneManager.ProcessLoads never reads this, so a load completes even when it is false,
        /// unlike Unity, which holds scene activation.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;
        public event Action<AsyncOperation> completed;

        internal void Complete()
        {
            isDone = true;
            completed?.Invoke(this);
        }
    }
}
