/*
 * Merges three hash codes into one through System.HashCode.Combine.
 */
namespace Telletia.Common
{
    public static class CombineHashCodes
    {
        public static int Combine(int h1, int h2, int h3)
        {
            return System.HashCode.Combine(h1, h2, h3);
        }
    }
}
