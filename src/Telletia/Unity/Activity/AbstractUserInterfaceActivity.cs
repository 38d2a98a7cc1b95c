/*
 * Base for activities that load a single scene and drive a UI from it. Once the scene is loaded,
 * the object with id UI_ACTIVITY is looked up as T. The UI is turned on when the state starts
 * running and turned off when the state begins to exit. Each exit update then polls the UI until
 * it reports off and calls OnUiClosed, which by default ends the exit. The reference is cleared on
 * unload, so the run and exit callbacks need the scene to be loaded.
 */
using Telletia.Unity.UI;

namespace Telletia.Unity.Activity
{
    public abstract class AbstractUserInterfaceActivity<T> : AbstractScenesActivity<UIReferencedObject, UIReferencedObjectIds>
        where T : class, IUserInterfaceBase
    {
        #region Protected Variables
        protected T uiGeneric;
        #endregion Protected Variables

        #region Abstract Methods
        protected abstract string GetSceneName();
        #endregion Abstract Methods

        #region AbstractScenesActivity
        protected override string[] GetScenesName()
        {
            // A one-element array, so exactly one scene is loaded for the activity.
            return new string[] { GetSceneName() };
        }

        protected override void OnScenesLoaded()
        {
            uiGeneric = GetInterface<T>(UIReferencedObjectIds.UI_ACTIVITY);
        }

        protected override void OnScenesUnloaded()
        {
            uiGeneric = null;
        }
        #endregion AbstractScenesActivity

        #region StateGraph Callbacks
        protected override bool HasExit()
        {
            return true;
        }

        protected override void OnStateRunBegin()
        {
            uiGeneric.On();
        }

        protected override void OnStateRunUpdate()
        {
        }

        protected override void OnStateRunEnd()
        {
        }

        protected override void OnStateExitBegin()
        {
            uiGeneric.Off();
        }

        protected override void OnStateExitUpdate()
        {
            // OnUiClosed is called on every exit update in which IsOff is true, so an override can
            // run more than once if the exit does not end at once.
            if (uiGeneric.IsOff())
            {
                OnUiClosed();
            }
        }

        protected override void OnStateExitEnd()
        {
        }
        #endregion StateGraph Callbacks

        #region Protected Methods
        /// <summary>
        /// An override that does not call the base never reaches OnExitEnd, and then the exit keeps
        /// polling.
        /// </summary>
        protected virtual void OnUiClosed()
        {
            OnExitEnd();
        }

        protected void OnUIResult(ActivityResultCode code)
        {
            ReachResult(code);
        }

        // Pour les activites qui appellent ces methodes d'UnityEngine.Object sans les qualifier :
        protected static T2 Instantiate<T2>(T2 original) where T2 : UnityEngine.Object
        {
            return UnityEngine.Object.Instantiate(original);
        }

        protected static void DestroyImmediate(UnityEngine.Object obj)
        {
            UnityEngine.Object.DestroyImmediate(obj);
        }

        protected static T2[] FindObjectsOfType<T2>() where T2 : UnityEngine.Object
        {
            return UnityEngine.Object.FindObjectsOfType<T2>();
        }
        #endregion Protected Methods
    }
}
