/*
 * Switches to or adds a Unity scene asynchronously as a task, reporting the load's progress until
 * it finishes. The scene is named either by build index or by name. Started begins
 * SceneManager.LoadSceneAsync. Update then polls the returned operation each frame, converts its
 * progress ratio into task progress, and marks the task Done once the operation reports isDone.
 */
namespace Telletia.Common.Tasks
{
  using UnityEngine;
  using UnityEngine.SceneManagement;

  public class LoadScene : Task
  {
    private readonly int sceneBuildIndex;
    private readonly string sceneName;
    /// <summary>
    /// Single replaces the open scenes and Additive loads alongside them. Single is the default.
    /// </summary>
    private LoadSceneMode loadSceneMode;
    private AsyncOperation loadOperation;

    public LoadScene(int sceneBuildIndex, LoadSceneMode loadSceneMode = LoadSceneMode.Single)
    {
      this.sceneBuildIndex = sceneBuildIndex;
      this.loadSceneMode = loadSceneMode;
    }

    public LoadScene(string sceneName, LoadSceneMode loadSceneMode = LoadSceneMode.Single)
    {
      this.sceneName = sceneName;
      this.loadSceneMode = loadSceneMode;
    }

    public override void Update()
    {
      base.Update();

      if (this.Status != TaskStatus.Started)
      {
        return;
      }

      if (this.loadOperation.isDone)
      {
        this.CurrentProgress = this.TotalProgress;
        this.Status = TaskStatus.Done;
      }
      else
      {
        this.CurrentProgress = this.CurrentProgressFromRatio(this.loadOperation.progress);
      }
    }

    protected override void OnStatusChangedImpl(TaskStatus newStatus)
    {
      base.OnStatusChangedImpl(newStatus);

      switch (newStatus)
      {
        case TaskStatus.Initializing:
          this.Status = TaskStatus.Initialized;
          break;

        case TaskStatus.Started:
          // A non-empty name wins, and the build index is used only when no name was given. For
          // example, new LoadScene(2) loads build index 2.
          if (!string.IsNullOrEmpty(this.sceneName))
          {
            this.loadOperation = SceneManager.LoadSceneAsync(this.sceneName, this.loadSceneMode);
          }
          else
          {
            this.loadOperation = SceneManager.LoadSceneAsync(this.sceneBuildIndex, this.loadSceneMode);
          }

          break;

        case TaskStatus.Disposed:
          if (this.loadOperation != null && !this.loadOperation.isDone)
          {
            Debug.LogWarning("Unable to stop loading a scene");
          }

          break;
      }
    }
  }
}
