/*
 * Disposes the referenced object and clears the caller's variable; it does nothing if the variable
 * is already null.
 */
using System;

namespace Telletia.Common
{
    public static class Memory
    {
        public static void DisposeAndSetNull<T>(ref T obj) where T : class, IDisposable
        {
            if (ReferenceEquals(obj, null)) return;
            obj.Dispose();
            obj = null;
        }
    }
}
