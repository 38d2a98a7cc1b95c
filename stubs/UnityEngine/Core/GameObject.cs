// Stand-in for UnityEngine's GameObject (Unity engine): components, activation, scenes, tags.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

    public sealed partial class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal SceneData m_Scene;
        /// <summary>
        /// Any int is kept; Unity accepts only layers 0 to 31.
        /// </summary>
        public int layer;
        /// <summary>
        /// Any string is accepted as a tag here; Unity throws when the tag is not defined in its
        /// tag manager.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            m_Name = name;
            Type tt = components.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            AddRaw(tt);
            all.Add(this);
            MoveToScene(SceneManager.TargetScene);
            foreach (var t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            // Adds only a MeshRenderer; Unity also adds a MeshFilter with the shape's mesh and a
            // matching collider.
            return new GameObject(type.ToString(), typeof(MeshRenderer));
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get { Transform p = transform.parent; return m_ActiveSelf && !m_Destroyed && (p == null || p.gameObject.activeInHierarchy); }
        }
        public bool CompareTag(string t) { return tag == t; }

        public static GameObject[] FindGameObjectsWithTag(string t) { return all.Where(g => !g.m_Destroyed && g.activeInHierarchy && g.tag == t).ToArray(); }

        // ---- components ----
        internal Component AddRaw(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            components.Add(c);
            FillSerialized(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type.IsInstanceOfType(transform)) return null;
                Transform old = transform;
                var nt = (Transform)AddRaw(type);
                components.Remove(nt);
                components[0] = nt;
                nt.TakeOver(old);
                return nt;
            }
            var c = AddRaw(type);
            if (activeInHierarchy) (c as Behaviour)?.Activate();
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.m_Destroyed); }
        public T[] GetComponents<T>() { return components.Where(c => c is T && !c.m_Destroyed).Cast<T>().ToArray(); }

        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (Transform ch in transform.children.ToArray())
                foreach (var g in ch.gameObject.Tree(includeInactive)) yield return g;
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Tree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray(); }
        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
        public Component GetComponentInParent(Type type)
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent(type) is Component c) return c;
            return null;
        }

        // ---- activation ----
        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || m_Destroyed) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            if (was && !activeInHierarchy) DeactivateTree();
            else if (!was && activeInHierarchy) ActivateTree();
        }

        internal void ActivateTree()
        {
            foreach (var g in Tree(false).ToList())
                foreach (var b in g.components.OfType<Behaviour>().ToList())
                    if (g.activeInHierarchy) b.Activate();
        }

        internal void DeactivateTree()
        {
            foreach (var g in Tree(true).ToList())
                foreach (var b in g.components.OfType<Behaviour>().ToList())
                {
                    b.Deactivate();
                    (b as MonoBehaviour)?.StopAllCoroutines();
                }
        }

        internal void MoveToScene(SceneData s)
        {
            m_Scene?.roots.Remove(this);
            m_Scene = s;
            s?.roots.Add(this);
        }

        internal void DestroyTree()
        {
            if (m_Destroyed) return;
            var tree = Tree(true).ToList();
            foreach (var g in tree)
                foreach (var b in g.components.OfType<Behaviour>().ToList())
                {
                    b.Deactivate();
                    (b as MonoBehaviour)?.StopAllCoroutines();
                }
            foreach (var g in tree)
                foreach (var c in g.components.ToList()) c.DestroyComponent(true);
            Transform p = transform.parent;
            if (p != null) p.children.Remove(transform); else MoveToScene(null);
            foreach (var g in tree) { g.m_Destroyed = true; all.Remove(g); }
        }

        internal GameObject CloneTree(Dictionary<Object, Object> map)
        {
            var go = new GameObject(m_Name, new[] { transform.GetType() });
            go.m_ActiveSelf = m_ActiveSelf; go.layer = layer; go.tag = tag;
            map[this] = go; map[transform] = go.transform;
            go.transform.CopyLocal(transform);
            foreach (var c in components.Skip(1)) if (!c.m_Destroyed) map[c] = go.AddRaw(c.GetType());
            foreach (Transform ch in transform.children)
            {
                GameObject cc = ch.gameObject.CloneTree(map);
                cc.transform.SetParent(go.transform, false);
                cc.transform.CopyLocal(ch);
            }
            return go;
        }
    }
}
