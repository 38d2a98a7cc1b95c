// Stand-in for UnityEngine's AndroidJNIHelper and raw Java object handles (Unity engine): off Android there are none.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class AndroidJNIHelper
    {
        public static T ConvertFromJNIArray<T>(IntPtr array) => default(T);
    }

    public partial class AndroidJavaObject
    {
        // Settable device answers: a Java method of that name returns this value from Call<T> on any object.
        public static readonly Dictionary<string, object> Answers = new Dictionary<string, object>();

        public IntPtr GetRawObject() => IntPtr.Zero;
    }
}
