// Stand-in for Unity's UnityEngine.GameObject, written for this project: components, active flags,
// tag, and the activation that drives Awake/OnEnable/OnDisable.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool live;   // active in a scene hierarchy, as last announced to its behaviours
        internal bool asset;  // a root outside the scene (Host.Prefab / Host.Register)

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, Host.roots)
        {
        }

        // home: the list the new root joins (scene roots, assets, or none while a clone is built).
        internal GameObject(string name, List<Transform> home)
        {
            this.name = name;
            tag = "Untagged";
            var t = new RectTransform();
            t.m_GameObject = this;
            components.Add(t);
            transform = t;
            home?.Add(t);
            asset = home == Host.assets;
            live = home == Host.roots;
        }

        public GameObject gameObject => this;
        public Transform transform { get; }
        public string tag { get; set; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => live;

        public void SetActive(bool value)
        {
            if (activeSelf == value || destroyed) return;
            activeSelf = value;
            Refresh();
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Activator.CreateInstance(typeof(T), true);
            c.m_GameObject = this;
            components.Add(c);
            if (live && c is MonoBehaviour b) b.Activate();
            return c;
        }

        // Active scene objects, by name or by a path "a/b" from an object named "a".
        public static GameObject Find(string name)
        {
            var parts = name.Split('/');
            foreach (var root in Host.roots.ToArray())
            {
                var found = Find(root, parts);
                if (found != null) return found;
            }
            return null;
        }

        static GameObject Find(Transform t, string[] parts)
        {
            if (!t.gameObject.live) return null;
            if (t.name == parts[0])
            {
                var f = parts.Length == 1 ? t : t.Find(string.Join("/", parts, 1, parts.Length - 1));
                if (f != null && f.gameObject.live) return f.gameObject;
            }
            foreach (var child in t.children)
            {
                var found = Find(child, parts);
                if (found != null) return found;
            }
            return null;
        }

        internal void Refresh()
        {
            var p = transform.parent;
            Refresh(p != null ? p.gameObject.live : !asset && Host.roots.Contains(transform));
        }

        // Brings this subtree's behaviours in line with whether it is now live.
        internal void Refresh(bool parentLive)
        {
            bool now = parentLive && activeSelf && !destroyed;
            if (now != live)
            {
                live = now;
                foreach (var c in components.ToArray())
                {
                    if (c is MonoBehaviour b && !b.destroyed)
                    {
                        if (now) b.Activate(); else b.Deactivate();
                    }
                    if (live != now) return; // a callback changed it and refreshed the subtree itself
                }
            }
            foreach (var child in transform.children.ToArray()) child.gameObject.Refresh(live);
        }

        internal void DestroyTree()
        {
            Refresh(false);
            DestroyAll();
            transform.Siblings().Remove(transform);
            transform.m_Parent = null;
        }

        void DestroyAll()
        {
            destroyed = true;
            foreach (var c in components.ToArray())
            {
                if (c is MonoBehaviour b) b.Dispose();
                c.destroyed = true;
            }
            foreach (var child in transform.children.ToArray()) child.gameObject.DestroyAll();
        }
    }
}
