/*
 * The registry behind the singleton front ends: one instance per type, created and initialised on
 * the first Get when none was registered (a MonoBehaviour gets a GameObject of its own), and the two
 * non-generic bases. A MonoSingleton placed in a scene registers itself on Awake; OnInitOrAwake runs
 * once, whichever of Awake or Initialize comes first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Telletia.Common
{
    public static class Singletons
    {
        private static readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

        public static T Get<T>() where T : class
        {
            object instance;
            if (!instances.TryGetValue(typeof(T), out instance) || (instance is UnityEngine.Object && (UnityEngine.Object)instance == null))
            {
                instance = typeof(Component).IsAssignableFrom(typeof(T))
                    ? new GameObject(typeof(T).Name).AddComponent(typeof(T))
                    : Activator.CreateInstance(typeof(T), true);
                RegisterSingleton(typeof(T), instance);
                ((ISingleton)instance).Initialize();
            }

            return (T)instance;
        }

        public static void RegisterSingleton(Type type, object instance)
        {
            instances[type] = instance;
        }
    }

    public abstract class MonoSingleton : MonoBehaviour, ISingleton
    {
        private bool initialized;

        public void Initialize()
        {
            if (initialized) return;
            initialized = true;
            OnInitOrAwake();
        }

        protected virtual void Awake()
        {
            Singletons.RegisterSingleton(GetType(), this);
            Initialize();
        }

        protected virtual void OnInitOrAwake()
        {
        }
    }

    public abstract class Singleton : ISingleton
    {
        public virtual void Initialize()
        {
        }
    }
}
