// Stand-in for UnityEngine's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy, AndroidJNI): off Android every call answers a default (a blank Java object for object results).
using System;

namespace UnityEngine
{
    public partial class AndroidJavaObject : IDisposable
    {
        protected AndroidJavaObject() { }
        public T Call<T>(string methodName, params object[] args) { return Answers.TryGetValue(methodName, out var a) ? (T)a : Answer<T>(); }
        public void Call(string methodName, params object[] args) { }
        public T Get<T>(string fieldName) { return Answer<T>(); }
        public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(); }
        public T GetStatic<T>(string fieldName) { return Answer<T>(); }
        public void Dispose() { }

        private static T Answer<T>()
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject() : default(T);
        }
    }

    public partial class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }

    public partial class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface) { }
        /// <summary>
        /// Always false here; Unity's version is true when obj is this proxy's own Java object.
        /// </summary>
        public virtual bool equals(AndroidJavaObject obj) { return false; }
    }

    public static partial class AndroidJNI
    {
        public static int AttachCurrentThread() { return 0; }
    }
}
