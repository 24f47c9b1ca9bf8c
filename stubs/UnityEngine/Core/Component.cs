// Stand-in for Unity's UnityEngine.Component and UnityEngine.Behaviour, written for this project.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        /// <summary>
        /// After the component is destroyed this still returns its former GameObject; Unity throws
        /// a MissingReferenceException instead.
        /// </summary>
        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.transform;

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        // This object and its active descendants.
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(m_GameObject, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found)
        {
            if (!go.activeSelf) return;
            foreach (var c in go.components) if (c is T t) found.Add(t);
            foreach (var child in go.transform.children) Collect(child.gameObject, found);
        }

        internal virtual void DestroyComponent()
        {
            m_GameObject.components.Remove(this);
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                EnabledChanged();
            }
        }

        internal virtual void EnabledChanged()
        {
        }
    }
}
