// Stand-in for Unity's UnityEngine.Object, written for this project: names, destroyed == null,
// Destroy at frame end, Instantiate (hierarchy clone with references remapped) and scene searches.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideAndDontSave = 61 }

    public class Object
    {
        string m_Name;
        internal bool destroyed;

        public string name
        {
            get { return this is Component c ? c.gameObject.name : m_Name; }
            set { if (this is Component c) c.gameObject.name = value; else m_Name = value; }
        }

        public HideFlags hideFlags { get; set; }

        public override string ToString()
        {
            return this ? name + " (" + GetType().FullName + ")" : "null";
        }

        // Destroyed objects, and components made with `new` (on no GameObject), count as null.
        public static implicit operator bool(Object exists)
        {
            return !ReferenceEquals(exists, null) && !exists.destroyed && !(exists is Component c && c.m_GameObject == null);
        }

        public static bool operator ==(Object x, Object y)
        {
            if (ReferenceEquals(x, null)) return !y;
            if (ReferenceEquals(y, null)) return !x;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static void Destroy(Object obj)
        {
            if (obj) Host.pendingDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            DestroyNow(obj);
        }

        // There is one scene and no scene loading, so every object already survives.
        public static void DontDestroyOnLoad(Object target)
        {
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Component c) c.DestroyComponent();
            else obj.destroyed = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            var found = FindObjectsOfType(typeof(T));
            return found.Length > 0 ? (T)found[0] : null;
        }

        // Components on active scene objects; the array's element type is `type`, as in Unity.
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var root in Host.roots.ToArray()) Collect(root.gameObject, type, found);
            var result = (Object[])Array.CreateInstance(type, found.Count);
            found.CopyTo(result);
            return result;
        }

        static void Collect(GameObject go, Type type, List<Object> found)
        {
            if (!go.live) return;
            if (type.IsInstanceOfType(go)) found.Add(go);
            foreach (var c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
            foreach (var child in go.transform.children) Collect(child.gameObject, type, found);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Clone(original, null, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return Clone(original, parent, true, position, rotation);
        }

        static T Clone<T>(T original, Transform parent, bool place, Vector3 position, Quaternion rotation) where T : Object
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            // Any Object that is neither a GameObject nor a Component fails this cast with an
            // InvalidCastException, while Unity's Instantiate copies such objects too.
            var src = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(src, map);
            copy.name = src.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);

            var t = copy.transform;
            t.Attach(parent);
            if (place)
            {
                t.position = position;
                t.rotation = rotation;
            }
            else
            {
                t.localPosition = src.transform.position;
                t.localRotation = src.transform.rotation;
                t.localScale = src.transform.LossyScale();
            }
            copy.Refresh();
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject from, Dictionary<Object, Object> map)
        {
            var to = new GameObject(from.name, null);
            to.activeSelf = from.activeSelf;
            to.tag = from.tag;
            map[from] = to;
            map[from.transform] = to.transform;
            to.transform.localPosition = from.transform.localPosition;
            to.transform.localRotation = from.transform.localRotation;
            to.transform.localScale = from.transform.localScale;
            ((RectTransform)to.transform).sizeDelta = ((RectTransform)from.transform).sizeDelta;
            foreach (var c in from.components)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.m_GameObject = to;
                to.components.Add(nc);
                map[c] = nc;
            }
            foreach (var child in from.transform.children)
            {
                var t = CloneTree(child.gameObject, map).transform;
                t.m_Parent = to.transform;
                to.transform.children.Add(t);
            }
            return to;
        }

        // Stand-in classes copy all their fields; project classes the ones Unity serializes.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                bool standIn = type.Assembly == typeof(Object).Assembly;
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!standIn && (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField))))) continue;
                    var value = f.GetValue(from);
                    // A stand-in's own helper object (an event, a style) stays the one the clone built.
                    if (standIn && !(value is ValueType || value is IEnumerable || value is Object) && f.GetValue(to) != null) continue;
                    f.SetValue(to, CopyValue(value, map));
                }
            }
            if (from is Behaviour b) ((Behaviour)to).m_Enabled = b.m_Enabled;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (value is Array a)
            {
                var na = (Array)a.Clone();
                for (int i = 0; i < na.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                return na;
            }
            if (value is IList list)
            {
                var nl = (IList)Activator.CreateInstance(value.GetType());
                foreach (var e in list) nl.Add(CopyValue(e, map));
                return nl;
            }
            // Unity's serializer does not handle dictionaries, so a Unity clone keeps the
            // dictionary its own field initializer built, while this stub copies every entry.
            if (value is IDictionary dict)
            {
                var nd = (IDictionary)Activator.CreateInstance(value.GetType());
                foreach (DictionaryEntry e in dict) nd[e.Key] = CopyValue(e.Value, map);
                return nd;
            }
            // A [Serializable] class of the project's is copied by value, as Unity serializes it.
            if (value != null && value.GetType().IsClass && value.GetType().IsSerializable && value.GetType().Assembly != typeof(Object).Assembly
                && value.GetType().Assembly != typeof(object).Assembly)
            {
                var copy = Activator.CreateInstance(value.GetType(), true);
                foreach (var f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField))) f.SetValue(copy, CopyValue(f.GetValue(value), map));
                return copy;
            }
            return value;
        }
    }
}
