// Stand-in for UnityEngine.GameObject: name, tag, layer, active state, components, Find and messages.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        internal bool m_ActiveSelf = true;
        internal readonly List<Component> m_Components = new List<Component>();
        internal Scene m_Scene;
        internal bool m_Registered;
        internal bool m_IsAsset;
        string m_Name;
        Transform m_Transform;

        /// <summary>
        /// This stub accepts any string as a tag. Setting a tag that is not defined in the project
        /// makes Unity throw a UnityException.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// Any int is stored here; Unity logs an error for a layer outside 0 to 31.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        internal GameObject(string name, bool register)
        {
            m_Name = name;
            m_Transform = new Transform();
            AttachComponent(m_Transform);
            m_Scene = SceneManager.GetActiveScene();
            if (register)
            {
                RegisterTree();
            }
        }

        internal override string GetName() => m_Name;
        internal override void SetName(string value) { m_Name = value; }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        public Scene scene => m_Transform.root.gameObject.m_Scene;

        public bool activeSelf => m_ActiveSelf;

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || !m_ActiveSelf || m_IsAsset)
                {
                    return false;
                }
                Transform p = m_Transform.m_Parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || m_Destroyed)
            {
                return;
            }
            bool was = activeInHierarchy;
            if (was)
            {
                DeactivateTree();
            }
            m_ActiveSelf = value;
            if (!was && activeInHierarchy)
            {
                ActivateTree();
            }
        }

        internal void AttachComponent(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
        }

        internal void RegisterTree()
        {
            if (!m_Registered)
            {
                m_Registered = true;
                EngineLoop.s_Objects.Add(this);
            }
            foreach (Transform child in m_Transform.m_Children)
            {
                child.gameObject.RegisterTree();
            }
        }

        internal void MoveToScene(Scene s)
        {
            m_Scene = s;
        }

        // Runs Awake and OnEnable for what has just become active in the hierarchy.
        internal void ActivateTree()
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component c in m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_Destroyed && c.m_GameObject == this && activeInHierarchy)
                {
                    mb.Activate();
                }
            }
            foreach (Transform child in m_Transform.m_Children.ToArray())
            {
                child.gameObject.ActivateTree();
            }
        }

        // Runs OnDisable for what is about to leave the active hierarchy, and stops its coroutines.
        internal void DeactivateTree()
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component c in m_Components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    mb.Deactivate();
                }
            }
            foreach (Transform child in m_Transform.m_Children.ToArray())
            {
                child.gameObject.DeactivateTree();
            }
        }

        // A Transform subclass (RectTransform) takes the place of the plain Transform, as in Unity.
        void ReplaceTransform(Transform nt)
        {
            Transform old = m_Transform;
            nt.localPosition = old.localPosition;
            nt.localRotation = old.localRotation;
            nt.localScale = old.localScale;
            Transform p = old.m_Parent;
            int index = p != null ? p.m_Children.IndexOf(old) : -1;
            old.SetParentRaw(null);
            if (p != null)
            {
                p.m_Children.Insert(index, nt);
                nt.m_Parent = p;
            }
            foreach (Transform child in old.m_Children.ToArray())
            {
                child.SetParentRaw(nt);
            }
            nt.m_GameObject = this;
            m_Components[m_Components.IndexOf(old)] = nt;
            m_Transform = nt;
            old.m_Destroyed = true;
        }

        public bool CompareTag(string t) => tag == t;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (t != null && GetComponent(t) == null)
                    {
                        AddComponent(t);
                    }
                }
            }
            var c = (Component)Activator.CreateInstance(type, true);
            Cloner.InitSerializedFields(c);
            if (c is Transform nt)
            {
                ReplaceTransform(nt);
                return c;
            }
            AttachComponent(c);
            if (c is MonoBehaviour mb && activeInHierarchy)
            {
                mb.Activate();
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (c is T t && !c.m_Destroyed)
                {
                    return t;
                }
            }
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>() => m_Components.Where(c => !c.m_Destroyed).OfType<T>().ToArray();

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            results.AddRange(GetComponents<T>());
        }

        public Component[] GetComponents(Type type) => m_Components.Where(c => !c.m_Destroyed && type.IsInstanceOfType(c)).ToArray();

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (GameObject go in Descendants(includeInactive))
            {
                T t = go.GetComponent<T>();
                if (t != null)
                {
                    return t;
                }
            }
            return default;
        }

        public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            return Descendants(includeInactive).Select(go => go.GetComponent(type)).FirstOrDefault(c => c != null);
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive) => Descendants(includeInactive).SelectMany(go => go.GetComponents<T>()).ToArray();

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            return Descendants(includeInactive).SelectMany(go => go.GetComponents(type)).ToArray();
        }

        public T GetComponentInParent<T>() => GetComponentInParent<T>(false);

        public T GetComponentInParent<T>(bool includeInactive)
        {
            foreach (GameObject go in Ancestors(includeInactive))
            {
                T t = go.GetComponent<T>();
                if (t != null)
                {
                    return t;
                }
            }
            return default;
        }

        IEnumerable<GameObject> Descendants(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                yield break;
            }
            yield return this;
            foreach (Transform child in m_Transform.m_Children.ToArray())
            {
                foreach (GameObject go in child.gameObject.Descendants(includeInactive))
                {
                    yield return go;
                }
            }
        }

        IEnumerable<GameObject> Ancestors(bool includeInactive)
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (includeInactive || t.gameObject.activeInHierarchy)
                {
                    yield return t.gameObject;
                }
            }
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);

        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);

        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        /// <summary>
        /// Components are reached here even when the GameObject is inactive in the hierarchy,
        /// unlike Unity, which does not send messages to inactive objects. Both this stub and Unity
        /// still deliver messages to disabled components.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_Destroyed)
                {
                    received |= Messages.SendWithValue(mb, methodName, value);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError($"SendMessage {methodName} has no receiver!");
            }
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (GameObject root in EngineLoop.LiveObjects())
                {
                    if (root.transform.m_Parent == null && root.name == parts[0] && root.activeInHierarchy)
                    {
                        Transform t = root.transform.Find(parts[1]);
                        if (t != null && t.gameObject.activeInHierarchy)
                        {
                            return t.gameObject;
                        }
                    }
                }
                return null;
            }
            return EngineLoop.LiveObjects().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);

        public static GameObject FindGameObjectWithTag(string tag) => EngineLoop.LiveObjects().FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);

        public static GameObject[] FindGameObjectsWithTag(string tag) => EngineLoop.LiveObjects().Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
    }
}
