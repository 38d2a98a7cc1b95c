/*
 * Shows a hidden build-information panel after three quick taps on this object's Button. Awake
 * fills the version label, hides the panel and loads a version JSON from Resources. The tap and
 * close listeners are attached only when that JSON parses. Each tap is counted and timestamped,
 * and Update resets the count after a pause. The third tap in a row builds the header, module and
 * package texts from the parsed VersionData, then shows the panel.
 */
namespace Telletia.Common
{
  using UnityEngine;
  using UnityEngine.UI;

  public class VersionUI : MonoBehaviour
  {
    [SerializeField]
    private GameObject versionUiGameObject;
    [SerializeField]
    private Text headerText;
    [SerializeField]
    private Text modulesText;
    [SerializeField]
    private Text packagesText;
    [SerializeField]
    private Text versionText;

    private VersionData versionData;
    /// <summary>
    /// Counts the taps in the current burst. Together with latestClickTime it drives the three-tap
    /// gesture.
    /// </summary>
    private int clickCount = 0;
    private float latestClickTime;

    protected virtual void Awake()
    {
      this.versionText.text = "v" + Application.version;
      this.versionUiGameObject.SetActive(false);

      TextAsset asset = Resources.Load<TextAsset>("version");

      if (asset == null)
      {
        Debug.Log("VersionUI: version data asset is null");
        return;
      }

      this.versionData = JsonUtility.FromJson<VersionData>(asset.text);

      if (this.versionData == null)
      {
        Debug.Log("VersionUI: version data is unreadable");
        return;
      }

      this.GetComponent<Button>().onClick.AddListener(
        () =>
        {
          this.clickCount++;
          this.latestClickTime = Time.time;

          // For example, taps at 0.0, 0.3 and 0.6 seconds open the panel. A gap of more than half
          // a second lets Update reset the count, so the next tap counts as the first again.
          if (this.clickCount < 3)
          {
            return;
          }

          this.clickCount = 0;
          this.RefreshVersionData();
          this.versionUiGameObject.SetActive(true);
        });

      // Tapping the shown panel itself hides it again.
      this.versionUiGameObject.GetComponent<Button>().onClick.AddListener(
        () =>
        {
          this.versionUiGameObject.SetActive(false);
        });
    }

    protected virtual void Update()
    {
      if (this.clickCount > 0 && Time.time - this.latestClickTime > 0.5f)
      {
        this.clickCount = 0;
      }
    }

    /// <summary>
    /// Subclasses can override this to append extra text to the header line.
    /// </summary>
    protected virtual string AdditionalInformation()
    {
      return string.Empty;
    }

    private void RefreshVersionData()
    {
      string text = string.Format("Version: {0} - unity: {1} - ", Application.version, Application.unityVersion);

      // The timestamp is a DateTime.ToBinary value. FromBinary restores it, and it is shown as
      // day/month/year hours:minutes.
      var time = System.DateTime.FromBinary(this.versionData.BuildDateTimestamp);
      text += string.Format("time: {0} - ", time.ToString("dd/MM/yy HH:mm"));

      text += string.Format("username: {0} - ", this.versionData.BuildUsername);
      text += string.Format("machine: {0}\n", this.versionData.BuildMachineName);
      text += string.Format("tag: {0} - ", this.versionData.LatestTag);
      text += string.Format("branch: {0} - ", this.versionData.CurrentBranch);
      text += string.Format("commit: {0} - ", this.versionData.CurrentCommit);
      text += string.Format("bundle: {0}", this.versionData.BundleVersion);

      string modules = string.Empty;
      foreach (var module in this.versionData.InstalledModules)
      {
        modules += string.Format("{0}: {1}\n", module.Name, module.CurrentCommit);
      }

      this.modulesText.text = modules;

      string packages = string.Empty;
      foreach (var package in this.versionData.InstalledPackages)
      {
        packages += string.Format("{0}: {1}\n", package.Name, package.Version.ToString());
      }

      this.packagesText.text = packages;
      this.headerText.text = text + this.AdditionalInformation();
    }
  }
}
