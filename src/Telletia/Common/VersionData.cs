/*
 * Holds build information read from JSON by JsonUtility, so the public field names must match the
 * JSON keys. The nested package and module types are Serializable so that their arrays fill in.
 * Each one pairs a name with either a version string or a commit.
 */
namespace Telletia.Common
{
  using UnityEngine;

  public class VersionData
  {
    [System.Serializable]
    public class InstalledPackage
    {
      public string Name;
      public string Version;

      public InstalledPackage(string name, string version)
      {
        this.Name = name;
        this.Version = version;
      }
    }

    [System.Serializable]
    public class InstalledModule
    {
      public string Name;
      public string CurrentCommit;

      public InstalledModule(string name, string currentCommit)
      {
        this.Name = name;
        this.CurrentCommit = currentCommit;
      }
    }

    public string LatestTag;
    public string CurrentCommit;
    public string CurrentBranch;
    public long BuildDateTimestamp;
    public string BuildUsername;
    public string BuildMachineName;
    public string BundleVersion;

    public VersionData.InstalledPackage[] InstalledPackages;
    public VersionData.InstalledModule[] InstalledModules;
  }
}
