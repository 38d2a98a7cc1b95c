// Stand-in for UniRx's MainThreadDispatcher (UniRx): a hidden DontDestroyOnLoad behaviour that drives the frame-based observables.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx
{
    public sealed partial class MainThreadDispatcher : MonoBehaviour
    {
        static MainThreadDispatcher instance;
        // Kept across a dispatcher's destruction (FrameLoop.Reset): the next dispatcher serves them again.
        static readonly List<Action> updates = new List<Action>();
        static readonly List<Action<bool>> pauses = new List<Action<bool>>();

        internal static IDisposable OnUpdate(Action action) => Register(updates, action);
        internal static IDisposable OnPause(Action<bool> action) => Register(pauses, action);

        // After a FrameLoop.Reset destroyed the dispatcher, the next frame brings it back for the registrations left.
        static MainThreadDispatcher() { FrameLoop.FrameStarting += () => { if (instance == null && (updates.Count > 0 || pauses.Count > 0)) Create(); }; }

        static void Create()
        {
            var go = new GameObject("UniRx.MainThreadDispatcher");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<MainThreadDispatcher>();
        }

        static IDisposable Register<T>(List<T> list, T action)
        {
            if (instance == null)
            {
                Create();
            }
            list.Add(action);
            return System.Reactive.Disposables.Disposable.Create(() => list.Remove(action));
        }

        static void Raise<T>(List<T> list, Action<T> call)
        {
            foreach (var a in list.ToArray())
                if (list.Contains(a))
                    try { call(a); } catch (Exception e) { Debug.LogException(e); }
        }

        void Update() { if (instance == this) Raise(updates, a => a()); }

        void OnApplicationPause(bool pause) { if (instance == this) Raise(pauses, a => a(pause)); }
    }
}
