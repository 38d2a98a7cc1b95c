/*
 * Derives a Unity Hash128 from the MD5 digest of a byte array, or of a string's UTF-8 encoding.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace Telletia.Common
{
    public static class Hashing
    {
        public static Hash128 GenerateHash128(byte[] data)
        {
            using (var md5 = MD5.Create())
            {
                var hashBytes = md5.ComputeHash(data);
                // The 16 digest bytes are read as four 32-bit words at offsets 0, 4, 8 and 12, in
                // the platform's byte order, and cast to unsigned.
                return new Hash128(
                    (uint)BitConverter.ToInt32(hashBytes, 0),
                    (uint)BitConverter.ToInt32(hashBytes, 4),
                    (uint)BitConverter.ToInt32(hashBytes, 8),
                    (uint)BitConverter.ToInt32(hashBytes, 12));
            }
        }

        public static Hash128 GenerateHash128(string data)
        {
            return GenerateHash128(Encoding.UTF8.GetBytes(data));
        }
    }
}
