/*
 * Typed front ends for the singleton base types. Each static Instance property forwards reads, and
 * for MonoSingleton writes too, to the Singletons registry under the concrete type T. The
 * persistent variants detach the object from its parent during initialization and mark it to
 * survive scene loads.
 */
using UnityEngine;

namespace Telletia.Common
{
    public abstract class MonoSingleton<T> : MonoSingleton
        where T : MonoSingleton
    {
        protected MonoSingleton() { }

        public static T Instance
        {
            get { return Singletons.Get<T>(); }
            set { Singletons.RegisterSingleton(typeof(T), value); }
        }
    }

    public abstract class PersistentMonoSingleton : MonoSingleton
    {
        protected PersistentMonoSingleton() { }

        protected override void OnInitOrAwake()
        {
            // The base step runs first; the object is moved to the scene root because
            // DontDestroyOnLoad applies only to root objects.
            base.OnInitOrAwake();
            transform.SetParent(null);
            DontDestroyOnLoad(gameObject);
        }
    }

    public abstract class PersistentMonoSingleton<T> : MonoSingleton<T>
        where T : MonoSingleton
    {
        protected PersistentMonoSingleton() { }

        protected override void OnInitOrAwake()
        {
            // The same ordering applies here: base initialization first, then the move to the
            // root, then the persistence call.
            base.OnInitOrAwake();
            transform.SetParent(null);
            DontDestroyOnLoad(gameObject);
        }
    }

    public abstract class Singleton<T>: Singleton
        where T : Singleton
    {
        protected Singleton() { }

        public static T Instance
        {
            get { return Singletons.Get<T>(); }
        }
    }
}
