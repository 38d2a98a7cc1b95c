/*
 * Wraps a value type in a shared reference, so every holder sees the same value. It also provides
 * a disposable that writes a chosen value into that wrapper when a using scope ends.
 */
using System;

namespace Telletia.Common
{
    public class PrimitiveTypeWrapper<T> where T : struct
    {
        T m_value;

        public PrimitiveTypeWrapper()
        {
        }

        public PrimitiveTypeWrapper(T t)
        {
            m_value = t;
        }

        /// <summary>
        /// A null wrapper throws here, because Value is read from it.
        /// </summary>
        public static implicit operator T(PrimitiveTypeWrapper<T> wrapper)
        {
            return wrapper.Value;
        }

        public T Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        public override string ToString()
        {
            return m_value.ToString();
        }
    }

    public class ScopedPrimitiveValue<T> : IDisposable
    where T : struct
    {
        readonly PrimitiveTypeWrapper<T> m_wrapper;
        readonly T m_endValue;

        public ScopedPrimitiveValue(PrimitiveTypeWrapper<T> wrapper, T endValue)
        {
            m_wrapper = wrapper;
            m_endValue = endValue;
        }

        /// <summary>
        /// Only the end value is written; the value from when the scope began comes back only if it
        /// was passed as endValue.
        /// </summary>
        public void Dispose()
        {
            m_wrapper.Value = m_endValue;
        }
    }
}
