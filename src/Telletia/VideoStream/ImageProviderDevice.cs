/*
 * Immutable-by-convention device record whose equality and hashing both use all three fields, so
 * equal devices hash alike and can serve as dictionary or set keys.
 */
using System;
using Telletia.Common;

namespace Telletia.VideoStream
{
    public struct ImageProviderDevice : IEquatable<ImageProviderDevice>
    {
        /// <summary>
        /// FrontFacing is pinned to 0, so a default-constructed device reports FrontFacing rather
        /// than Unknown.
        /// </summary>
        public enum FrontFacingStatus { FrontFacing = 0, BackFacing, Unknown };

        public string Name;
        public FrontFacingStatus FrontFacing;
        public int Index;

        public ImageProviderDevice(string name, FrontFacingStatus frontFacing, int index)
        {
            this.Name = name;
            this.FrontFacing = frontFacing;
            this.Index = index;
        }

        public override int GetHashCode()
        {
            // Name must be non-null here, because Name.GetHashCode is called on it directly.
            return CombineHashCodes.Combine(
                Name.GetHashCode(),      // hash a string
                FrontFacing.GetHashCode(), // hash an int
                Index.GetHashCode()    // hash another int
            );
        }

        public override bool Equals(object other)
        {
            // Null or any other type yields false; a boxed device is unboxed to the typed
            // overload.
            if (other is ImageProviderDevice)
            {
                return Equals((ImageProviderDevice)other);
            }
            return false;
        }

        public bool Equals(ImageProviderDevice other)
        {
            // String == compares content, not reference.
            return Name == other.Name
                && FrontFacing == other.FrontFacing
                && Index == other.Index;
        }
    } // struct ImageProviderDevice
} // namespace Telletia.VideoStream
