/*
 * Runs coroutines for code that is not a MonoBehaviour, on a hidden runner object kept across scene
 * loads, and tells whether a given IEnumerator has run to its end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Telletia.Common
{
    public static class Coroutines
    {
        private class Runner : MonoBehaviour
        {
        }

        private static Runner runner;
        private static readonly HashSet<IEnumerator> running = new HashSet<IEnumerator>();

        public static void Add(IEnumerator coroutine)
        {
            AddAndWait(coroutine);
        }

        public static Coroutine AddAndWait(IEnumerator coroutine)
        {
            if (runner == null)
            {
                var gameObject = new GameObject("Coroutines");
                Object.DontDestroyOnLoad(gameObject);
                runner = gameObject.AddComponent<Runner>();
                running.Clear();
            }

            running.Add(coroutine);
            return runner.StartCoroutine(Track(coroutine));
        }

        public static bool IsFinished(IEnumerator coroutine)
        {
            return !running.Contains(coroutine);
        }

        private static IEnumerator Track(IEnumerator coroutine)
        {
            yield return coroutine;
            running.Remove(coroutine);
        }
    }
}
