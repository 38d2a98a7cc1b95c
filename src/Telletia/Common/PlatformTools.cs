/*
 * Reports the platform names the app uses; both properties always return android.
 */
namespace Telletia.Common
{
    public static class PlatformTools
    {
        public static void SetNoBackupFlag(string path)
        {
        }

        public static string PlatformName { get { return "android"; } }

        public static string TargetPlatformName { get { return "android"; } }
    }
}
