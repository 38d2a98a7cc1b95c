// Stand-in for UnityEngine's Component, Behaviour and MonoBehaviour (Unity engine): lifecycle messages and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public partial class Component : Object
    {
        internal GameObject m_GameObject;
        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }

        // fromTree: the whole GameObject goes (OnDisable already sent), so the component stays in its list.
        internal void DestroyComponent(bool fromTree = false)
        {
            if (m_Destroyed) return;
            if (!fromTree)
            {
                // Here destroying a Transform destroys its whole GameObject; Unity refuses and
                // logs an error instead.
                if (this is Transform) { DestroyImmediate(m_GameObject); return; }
                (this as Behaviour)?.Deactivate();
                (this as MonoBehaviour)?.StopAllCoroutines();
                m_GameObject.components.Remove(this);
            }
            if (this is Behaviour b && b.m_Awoken) { b.m_Awoken = false; LifecycleMethods.Call(this, "OnDestroy"); }
            m_Destroyed = true;
        }
    }

    public partial class Behaviour : Component
    {
        internal bool m_Enabled = true, m_Awoken, m_Running, m_Started;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (value) { if (m_GameObject.activeInHierarchy) Activate(); } else Deactivate();
            }
        }
        public bool isActiveAndEnabled { get { return m_Running; } }

        // Awake once the object is active, then OnEnable while enabled.
        internal void Activate()
        {
            if (m_Destroyed) return;
            if (!m_Awoken)
            {
                m_Awoken = true;
                FrameLoop.behaviours.Add(this);
                LifecycleMethods.Call(this, "Awake");
            }
            if (m_Enabled && !m_Running && m_GameObject.activeInHierarchy)
            {
                m_Running = true;
                OnEnableInternal();
                LifecycleMethods.Call(this, "OnEnable");
            }
        }

        internal void Deactivate()
        {
            if (!m_Running) return;
            m_Running = false;
            OnDisableInternal();
            LifecycleMethods.Call(this, "OnDisable");
        }

        internal virtual void OnEnableInternal() { }
        internal virtual void OnDisableInternal() { }
    }

    public partial class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            FrameLoop.coroutines.Add(co);
            co.Tick();
            return co;
        }
        public void StopAllCoroutines() { foreach (var c in FrameLoop.coroutines.Where(c => c.owner == this).ToList()) c.Stop(); }
    }

    // Finds the message methods (any visibility, most derived first) and calls them; exceptions are logged as Unity does.
    internal static class LifecycleMethods
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out var m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(Behaviour) && t != typeof(Object); t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return cache[(type, name)] = m;
        }

        internal static object Call(Object target, string name)
        {
            var m = Find(target.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null); }
            catch (Exception e) { Debug.LogException(e, target); return null; }
        }
    }
}
