// Stand-in for UnityEngine.GameObject (Unity engine): name, tag, active flags, components, search, SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool mActive = true;
        internal int mScene;   // meaningful on roots: scene handle, or EngineHost.AssetScene / DontDestroyScene

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; internal set; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            this.components.Add(transform);
            mScene = EngineHost.active.handle;
            EngineHost.roots.Add(this);
            foreach (var t in components) AddComponent(t);
        }

        internal GameObject(string name, bool unused) { this.name = name; }

        public bool activeSelf => mActive;

        public bool activeInHierarchy
        {
            get
            {
                for (var t = transform; ; t = t.mParent)
                {
                    if (!t.gameObject.mActive || t.gameObject.destroyed) return false;
                    if (t.mParent is null) return t.gameObject.mScene != EngineHost.AssetScene;
                }
            }
        }

        public void SetActive(bool value)
        {
            if (mActive == value) return;
            bool was = activeInHierarchy;
            mActive = value;
            bool now = activeInHierarchy;
            if (!was && now) EngineHost.Activate(this);
            else if (was && !now) EngineHost.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (transform.GetType() != type) transform = transform.Replace((Transform)Activator.CreateInstance(type, true));
                return transform;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b && !EngineHost.Quiet) EngineHost.Awake(b);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            return default;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }

        // Self first, then each child subtree in sibling order; without includeInactive, inactive objects are skipped.
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            void Walk(GameObject g)
            {
                if (!includeInactive && !g.mActive) return;
                foreach (var c in g.components) if (c is T t) list.Add(t);
                foreach (var child in g.transform.children) Walk(child.gameObject);
            }
            if (includeInactive || activeInHierarchy) Walk(this);
            return list.ToArray();
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null);

        public void SendMessage(string methodName, object value)
        {
            bool any = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
            {
                EngineHost.Send(b, methodName, out bool found, value == null ? new object[0] : new[] { value });
                any |= found;
            }
            if (!any) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // Active objects only, first in scene order.
        public static GameObject Find(string name) => EngineHost.LiveObjects().FirstOrDefault(g => g.name == name);
    }
}
