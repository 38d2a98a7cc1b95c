// Stand-in for UnityEngine's Hash128 (Unity engine).
using System;

namespace UnityEngine
{
    public partial struct Hash128
    {
        readonly uint u0, u1, u2, u3;

        public Hash128(uint u32_0, uint u32_1, uint u32_2, uint u32_3) { u0 = u32_0; u1 = u32_1; u2 = u32_2; u3 = u32_3; }

        public bool isValid { get { return (u0 | u1 | u2 | u3) != 0; } }

        public override string ToString() { return u0.ToString("x8") + u1.ToString("x8") + u2.ToString("x8") + u3.ToString("x8"); }

        public static Hash128 Parse(string hashString)
        {
            Func<int, uint> word = i => Convert.ToUInt32(hashString.Substring(i * 8, 8), 16);
            return new Hash128(word(0), word(1), word(2), word(3));
        }
    }
}
