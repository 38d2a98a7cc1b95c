// Stand-in for UnityEngine's Object (Unity engine): names, null semantics of destroyed objects, Instantiate, Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public partial class Object
    {
        static int nextId;
        readonly int instanceId = ++nextId;
        internal string m_Name = "";
        internal bool m_Destroyed;

        public string name
        {
            get { return this is Component c ? c.gameObject.m_Name : m_Name; }
            set { if (this is Component c) c.gameObject.m_Name = value; else m_Name = value; }
        }

        public override int GetHashCode() { return instanceId; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        // ---- Destroy ----
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            FrameLoop.pendingDestroys.Add((obj, Time.time + t));
        }
        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
        /// <summary>
        /// allowDestroyingAssets is ignored in this stub, while Unity refuses to destroy an asset
        /// unless it is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsNull(obj)) return;
            // A Transform passed here destroys its whole GameObject, while Unity refuses to
            // destroy a Transform component and logs an error.
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Transform tr) DestroyImmediate(tr.gameObject);
            else if (obj is Component c) c.DestroyComponent();
            else obj.m_Destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            // For a child object this stub moves the child's root, while Unity applies
            // DontDestroyOnLoad only to root objects and warns otherwise.
            Transform root = go.transform.root;
            root.gameObject.MoveToScene(SceneManagement.SceneManager.dontDestroyScene);
        }

        // ---- Find ----
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            return GameObject.all.Where(g => !g.m_Destroyed && g.activeInHierarchy)
                .SelectMany(g => g.components.Cast<Object>().Prepend(g)).Where(type.IsInstanceOfType).ToArray();
        }

        // ---- Instantiate ----
        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, false, null, null); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Clone(original, parent, worldPositionStays, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, null, true, position, rotation); }

        static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var copy = (Object)original.MemberwiseClone();
                typeof(Object).GetField(nameof(instanceId), BindingFlags.Instance | BindingFlags.NonPublic).SetValue(copy, ++nextId);
                copy.m_Name = original.m_Name + "(Clone)";
                foreach (var f in SerializedFields(original.GetType())) f.SetValue(copy, CopyValue(f.GetValue(original), new Dictionary<Object, Object>()));
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject clone = srcGo.CloneTree(map);
            foreach (var pair in map) if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)pair.Value, map);
            clone.m_Name = srcGo.m_Name + "(Clone)";
            Transform t = clone.transform, st = srcGo.transform;
            if (parent != null) t.SetParent(parent, false); else clone.MoveToScene(SceneManagement.SceneManager.TargetScene);
            if (pos.HasValue) { t.position = pos.Value; t.rotation = rot.Value; }
            else if (worldStays && parent != null) { t.position = st.position; t.rotation = st.rotation; }
            clone.ActivateTree();
            return map[original];
        }

        // What Unity would serialize: public or [SerializeField] fields (all fields of the engine's own stand-ins),
        // not [NonSerialized], readonly or delegates.
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        internal static FieldInfo[] SerializedFields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var fs)) return fs;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t.Assembly != typeof(object).Assembly && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(ScriptableObject) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType)
                        && (t.Assembly == typeof(Object).Assembly || f.IsPublic || f.IsDefined(typeof(SerializeField), true))) list.Add(f);
            return fieldCache[type] = list.ToArray();
        }

        // As Unity's serializer does for a new script: null strings, arrays, lists and [Serializable] classes get empty values.
        internal static void FillSerialized(object o, int depth = 0)
        {
            if (depth > 7 || o.GetType().Assembly == typeof(Object).Assembly) return;
            foreach (var f in SerializedFields(o.GetType()))
            {
                Type t = f.FieldType;
                if (f.GetValue(o) != null || typeof(Object).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface) continue;
                object v = null;
                if (t == typeof(string)) v = "";
                else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(t);
                else if (IsSerializableClass(t) && t.GetConstructor(Type.EmptyTypes) != null)
                    FillSerialized(v = Activator.CreateInstance(t), depth + 1);
                if (v != null) f.SetValue(o, v);
            }
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && t != typeof(string) && (t.IsDefined(typeof(SerializableAttribute), false) || typeof(Events.UnityEventBase).IsAssignableFrom(t));
        }
        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour sb) ((Behaviour)dst).m_Enabled = sb.m_Enabled;
            foreach (var f in SerializedFields(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                // The copy gets a new, empty event, while Unity's Instantiate keeps the persistent
                // listeners serialized with the original and drops only runtime ones.
                case Events.UnityEventBase e: return Activator.CreateInstance(e.GetType());
                case Array a:
                    var na = (Array)a.Clone();
                    for (int i = 0; i < na.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                    return na;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) nl.Add(CopyValue(x, map));
                    return nl;
                case object x when IsSerializableClass(x.GetType()) && x.GetType().Assembly != typeof(object).Assembly:
                    var n = memberwiseClone.Invoke(x, null);
                    foreach (var f in SerializedFields(x.GetType())) f.SetValue(n, CopyValue(f.GetValue(x), map));
                    return n;
                default: return v;
            }
        }
    }

    public partial class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            FillSerialized(so);
            LifecycleMethods.Call(so, "Awake");
            LifecycleMethods.Call(so, "OnEnable");
            return so;
        }
    }
}
