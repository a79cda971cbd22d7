// Stand-in for UnityEngine.Object and its scene kinds: GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool dead;
        string nameValue;

        public virtual string name { get => nameValue; set => nameValue = value; }
        public override string ToString() => name + " (" + GetType().FullName + ")";

        static bool Alive(Object o) => (object)o != null && !o.dead;
        public static implicit operator bool(Object o) => Alive(o);
        /// <summary>
        /// Two destroyed objects compare equal here even when they are different objects, whereas
        /// Unity compares their instance IDs and gives false.
        /// </summary>
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object x ? this == x : o == null && !Alive(this);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        /// <summary>
        /// By default the clone is a shallow MemberwiseClone, so arrays, lists and nested objects
        /// stay shared with the original, whereas Unity's Instantiate copies serialized fields into
        /// new instances.
        /// </summary>
        internal virtual Object CloneAsset() => (Object)MemberwiseClone();

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Clone(original, t => { t.position = position; t.rotation = rotation; });

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj != null) Host.doomed.Add((obj, Time.now + t));
        }
        public static void DestroyObject(Object obj) => Destroy(obj);
        /// <summary>
        /// allowDestroyingAssets is ignored, so a GameObject registered as an asset is destroyed
        /// like any other. Unity refuses to destroy assets unless that flag is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false) => Host.Kill(obj);

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject g in Host.objects)
            {
                if (g.dead || !g.activeInHierarchy || !g.InScene) continue;
                if (type.IsInstanceOfType(g)) found.Add(g);
                foreach (Component c in g.comps) if (type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }
        public static T[] FindObjectsOfType<T>() where T : Object => Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        // Instantiate: copies the GameObject tree (or clones a plain asset), remapping references into the copy.
        static Object Clone(Object original, Action<Transform> pose)
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                Object a = original.CloneAsset();
                a.name = original.name + "(Clone)";
                return a;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(src, map);
            foreach (KeyValuePair<object, object> p in new List<KeyValuePair<object, object>>(map))
                if (p.Key is Component) CopyFields(p.Key, p.Value, map);
            copy.name = src.name + "(Clone)";
            Transform t = copy.transform;
            if (src.transform.parent != null)
            {
                t.localPosition = src.transform.position;
                t.localRotation = src.transform.rotation;
            }
            pose?.Invoke(t);
            if (copy.activeInHierarchy) Host.Propagate(copy, true);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject s, Dictionary<object, object> map)
        {
            var g = new GameObject(s.name) { tag = s.tag, self = s.self };
            map[s] = g;
            foreach (Component c in s.comps) map[c] = g.Add(c.GetType());
            foreach (Transform k in s.transform.kids) CopyTree(k.gameObject, map).transform.Attach(g.transform, false);
            return g;
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<Type, bool> plainCache = new Dictionary<Type, bool>();

        static bool Engine(Type t) => t.Namespace != null && t.Namespace.StartsWith("UnityEngine");

        // Fields Unity would serialize: engine types keep all their state; scripts keep public or
        // [SerializeField] fields of serializable types. [NonSerialized] is never copied.
        static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out FieldInfo[] r)) return r;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType) && t != typeof(Component); t = t.BaseType)
            {
                bool eng = Engine(t);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && (eng || !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType)))
                        list.Add(f);
            }
            return fieldCache[type] = list.ToArray();
        }

        static bool Serializable(Type t) =>
            t.IsArray ? Serializable(t.GetElementType())
            : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? Serializable(t.GetGenericArguments()[0])
            : t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
              || t.IsClass && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false)
                 && !(t.Namespace ?? "").StartsWith("System");

        // A value type with no references inside needs no deep copy.
        static bool Plain(Type t)
        {
            if (t.IsPrimitive || t.IsEnum) return true;
            if (!t.IsValueType) return false;
            if (plainCache.TryGetValue(t, out bool p)) return p;
            plainCache[t] = true;
            p = Array.TrueForAll(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic), f => Plain(f.FieldType));
            return plainCache[t] = p;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(to, Copy(f.GetValue(from), map));
        }

        static object Copy(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string) return v;
            Type t = v.GetType();
            if (Plain(t)) return v;
            if (map.TryGetValue(v, out object m)) return m;
            switch (v)
            {
                case Object _: return v;
                case Delegate d:
                    return Delegate.Combine(Array.ConvertAll(d.GetInvocationList(), x =>
                        x.Target is Object o && map.TryGetValue(o, out object n) ? Delegate.CreateDelegate(x.GetType(), n, x.Method) : x));
                case Array a:
                    var arr = (Array)a.Clone();
                    if (!Plain(t.GetElementType()))
                        for (int i = 0; i < arr.Length; i++) arr.SetValue(Copy(a.GetValue(i), map), i);
                    return arr;
                case IList l when t.IsGenericType:
                    var list = (IList)Activator.CreateInstance(t);
                    foreach (object e in l) list.Add(Copy(e, map));
                    return list;
                case IDictionary _: return Activator.CreateInstance(t, v);
            }
            if (!t.IsValueType && !Engine(t) && (!t.IsDefined(typeof(SerializableAttribute), false) || (t.Namespace ?? "").StartsWith("System")))
                return v;
            object c = t.IsValueType ? v
                : t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                    ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            if (!t.IsValueType) map[v] = c;
            CopyFields(v, c, map);
            return c;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal Transform tf;
        internal bool self = true, asset;
        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws when a tag that is not
        /// defined in the project is assigned.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            Host.objects.Add(this);
            Add(typeof(Transform));
        }

        public Transform transform => tf;
        public GameObject gameObject => this;
        public bool activeSelf => self;
        public bool activeInHierarchy => self && (tf.parent == null || tf.parent.gameObject.activeInHierarchy);
        public bool active { get => activeInHierarchy; set => SetActive(value); }
        internal bool InScene => !tf.root.gameObject.asset;

        public void SetActive(bool value)
        {
            // Calling this on a destroyed object just returns here, whereas Unity throws
            // MissingReferenceException.
            if (self == value || dead) return;
            bool was = activeInHierarchy;
            self = value;
            if (was != activeInHierarchy) Host.Propagate(this, !was);
        }


        internal Component Add(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (tf != null && type.IsInstanceOfType(tf)) return tf;
                var t = (Transform)Activator.CreateInstance(type, true);
                t.go = this;
                if (tf != null) { t.Take(tf); comps[0] = t; }
                else comps.Insert(0, t);
                return tf = t;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            comps.Add(c);
            if (c is MonoBehaviour m) Host.behaviours.Add(m);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type q in r.types)
                    if (GetComponent(q) == null) AddComponent(q);
            Component c = Add(type);
            if (c is MonoBehaviour m && activeInHierarchy) Host.Activate(m);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in comps) if (c is T t) return t;
            return default;
        }
        public Component GetComponent(Type type) => comps.Find(type.IsInstanceOfType);
        public T[] GetComponents<T>() => comps.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray();

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            if (includeInactive || activeInHierarchy) Collect(tf, includeInactive, found);
            return found.ToArray();
        }
        static void Collect<T>(Transform t, bool inactive, List<T> found)
        {
            foreach (Component c in t.gameObject.comps) if (c is T x) found.Add(x);
            foreach (Transform k in t.kids) if (inactive || k.gameObject.self) Collect(k, inactive, found);
        }
        /// <summary>
        /// Only behaviours that define the method are called, and a message that nothing receives
        /// passes silently, unlike Unity's default, which logs an error for a message with no
        /// receiver.
        /// </summary>
        internal void SendMessage(string methodName, object value)
        {
            if (activeInHierarchy)
                foreach (Component c in comps.ToArray())
                    if (c is MonoBehaviour m && Host.Method(m.GetType(), methodName).m != null) Host.Call(m, methodName, value);
        }

        /// <summary>
        /// The name is matched whole, so a slash-separated path finds nothing unless an object has
        /// that exact name. Unity's GameObject.Find treats slashes as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) =>
            Host.objects.Find(g => !g.dead && g.name == name && g.activeInHierarchy && g.InScene);
        /// <summary>
        /// A tag that is not defined simply matches nothing here and gives an empty array, so the
        /// single-object lookups below give null, unlike Unity, which throws for an undefined tag.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Host.objects.FindAll(g => !g.dead && g.tag == tag && g.activeInHierarchy && g.InScene).ToArray();
        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go?.tf;
        public override string name { get => go?.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (this is MonoBehaviour m && m.awoken && go != null && go.activeInHierarchy)
                {
                    if (value) Host.Activate(m);
                    else Host.Deactivate(m, false);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started, enableSent;

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => Host.Run(this, routine);

        public void Invoke(string methodName, float time) =>
            Host.invokes.Add(new Host.Timer { owner = this, method = methodName, at = Time.now + time, frame = Time.frameCount });
    }
}
