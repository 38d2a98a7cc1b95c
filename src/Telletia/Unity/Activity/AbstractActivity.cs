/*
 * Base class for one activity: a state graph with loading, run, exit and unloading states whose
 * callbacks forward to abstract hooks implemented by a subclass. The owner drives it with Load,
 * Start, Stop and Unload plus its Update, and learns progress through events. IsLoaded and
 * IsUnloaded fire when the loading or unloading state ends; WorkingBegin, WorkingEnd and
 * ResultReached are raised by the subclass through the protected helpers. A subclass ends loading,
 * unloading or exit by calling OnLoadingEnd, OnUnloadingEnd or OnExitEnd, which stop the graph.
 */
using Telletia.Unity.Common;
using UnityEngine;

namespace Telletia.Unity.Activity
{
    public abstract class AbstractActivity : StateGraph, IActivity
    {
        /// <summary>
        /// Raised from StateLoadingEnd, after the subclass's OnStateLoadingEnd has run.
        /// </summary>
        public event System.Action IsLoaded;
        public event System.Action IsUnloaded;
        public event System.Action WorkingBegin;
        public event System.Action WorkingEnd;
        /// <summary>
        /// Raised only through ReachResult; AbstractActivitiesApplication turns it into navigation.
        /// </summary>
        public event System.Action<ActivityResultCode> ResultReached;

        #region States

        private State stateLoading;
        private State stateRun;
        private State stateExit;
        private State stateUnloading;

        #endregion States

        #region Abstract Methods

        protected abstract void OnStateLoadingBegin();
        protected abstract void OnStateLoadingUpdate();
        protected abstract void OnStateLoadingEnd();

        protected abstract void OnStateRunBegin();
        protected abstract void OnStateRunUpdate();
        protected abstract void OnStateRunEnd();

        protected abstract void OnStateExitBegin();
        protected abstract void OnStateExitUpdate();
        protected abstract void OnStateExitEnd();

        protected abstract void OnStateUnloadingBegin();
        protected abstract void OnStateUnloadingUpdate();
        protected abstract void OnStateUnloadingEnd();

        #endregion Abstract Methods

        #region Constructor

        /// <summary>
        /// Only builds the states; nothing is entered until Load is called.
        /// </summary>
        public AbstractActivity()
        {
            // Create the Finite State Machine :
            stateLoading = new State("ActivityController:Loading", StateLoadingBegin, StateLoadingUpdate, StateLoadingEnd);
            stateRun = new State("ActivityController:Run", StateRunBegin, StateRunUpdate, StateRunEnd);
            stateExit = new State("ActivityController:Exit", StateExitBegin, StateExitUpdate, StateExitEnd);
            stateUnloading = new State("ActivityController:Unloading", StateUnloadingBegin, StateUnloadingUpdate, StateUnloadingEnd);
        }

        #endregion Constructor

        #region Handlers

        protected void OnLoaded()
        {
            if (IsLoaded != null) IsLoaded();
        }

        protected void OnUnloaded()
        {
            if (IsUnloaded != null) IsUnloaded();
        }

        /// <summary>
        /// Subclasses call this around long work; AbstractActivitiesApplication treats the span up
        /// to OnWorkingEnd as busy and rejects navigation meanwhile.
        /// </summary>
        protected void OnWorkingBegin()
        {
            if (WorkingBegin != null) WorkingBegin();
        }

        protected void OnWorkingEnd()
        {
            if (WorkingEnd != null) WorkingEnd();
        }

        protected void OnResultReached(ActivityResultCode result)
        {
            if (ResultReached != null) ResultReached(result);
        }

        #endregion Handlers

        #region Methods

        /// <summary>
        /// Load, Unload and Start switch states unconditionally; only Stop checks the current
        /// state.
        /// </summary>
        public void Load()
        {
            ChangeState(stateLoading);
        }

        public void Unload()
        {
            ChangeState(stateUnloading);
        }

        public void Start()
        {
            ChangeState(stateRun);
        }

        /// <summary>
        /// Ignored unless the run state is active, so a Stop during loading or unloading has no
        /// effect.
        /// </summary>
        public void Stop(bool bImmediately = false)
        {
            if (GetState() != stateRun)
            {
                return;
            }

            // Goes through the exit state only when the subclass declares one and no immediate
            // stop is requested; otherwise it stops the graph directly, skipping exit.
            if (!bImmediately && HasExit())
            {
                ChangeState(stateExit);
            }
            else
            {
                StopState();
            }
        }

        protected void ReachResult(ActivityResultCode resultCode)
        {
            OnResultReached(resultCode);
        }

        /// <summary>
        /// Stopping the graph from the loading state ends that state, which runs StateLoadingEnd
        /// and so raises IsLoaded.
        /// </summary>
        protected void OnLoadingEnd()
        {
            StopState();
        }

        protected void OnUnloadingEnd()
        {
            StopState();
        }

        /// <summary>
        /// After exit the graph is stopped, so IsStopped becomes true and the owner can move on to
        /// unloading.
        /// </summary>
        protected void OnExitEnd()
        {
            StopState();
        }

        #region Optional methods
        /// <summary>
        /// With the default false, every Stop skips the exit state.
        /// </summary>
        protected virtual bool HasExit()
        {
            return false;
        }

        // Gestion du retournement de l'ecran :
        public virtual void OnScreenOrientationChanged(ScreenOrientation screenOrientation)
        {
            // On peut redefinir cette methode pour gerer les orientations de l'ecran et reclculer tout ce dont on a besoin...
        }
        #endregion Optional methods

        #endregion Methods

        #region StateGraph Callbacks

        private void StateLoadingBegin(object param)
        {
            OnStateLoadingBegin();
        }

        private void StateLoadingUpdate()
        {
            OnStateLoadingUpdate();
        }

        /// <summary>
        /// Subclass cleanup runs before IsLoaded so listeners see a fully loaded activity.
        /// </summary>
        private void StateLoadingEnd()
        {
            OnStateLoadingEnd();
            OnLoaded();
        }

        protected void StateRunBegin(object param)
        {
            OnStateRunBegin();
        }

        protected void StateRunUpdate()
        {
            OnStateRunUpdate();
        }

        protected void StateRunEnd()
        {
            OnStateRunEnd();
        }

        protected void StateExitBegin(object param)
        {
            OnStateExitBegin();
        }

        protected void StateExitUpdate()
        {
            OnStateExitUpdate();
        }

        protected void StateExitEnd()
        {
            OnStateExitEnd();
        }

        private void StateUnloadingBegin(object param)
        {
            OnStateUnloadingBegin();
        }

        private void StateUnloadingUpdate()
        {
            OnStateUnloadingUpdate();
        }

        /// <summary>
        /// Subclass cleanup runs before IsUnloaded, which the owner uses to load the next activity.
        /// </summary>
        private void StateUnloadingEnd()
        {
            OnStateUnloadingEnd();
            OnUnloaded();
        }
        #endregion StateGraph Callbacks

        /// <summary>
        /// Exposes the graph's IsStopped through IActivity so the owner can poll for the end of a
        /// stop.
        /// </summary>
        bool IActivity.IsStopped()
        {
            return IsStopped();
        }
    }
}
