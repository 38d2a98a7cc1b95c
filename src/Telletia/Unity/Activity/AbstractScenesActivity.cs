/*
 * Implements an activity's loading and unloading as nested state graphs. They load the scenes
 * named by GetScenesName additively, one at a time, then index every T2 component found under
 * their root objects by its Id. Loading runs scene loading and then an optional specific phase;
 * unloading runs the specific phase first when HasSpecificLoading is true, then unloads the scenes
 * in order. Subclasses reach indexed objects through GetObject, GetComponent and GetInterface, and
 * end the specific phases with OnSpecificLoadingEnd and OnSpecificUnloadingEnd.
 */
using Telletia.Unity.Common;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Telletia.Unity.Activity
{
    public abstract class AbstractScenesActivity<T2, T3> : AbstractActivity
        where T2 : ReferencedObject<T3>
        where T3 : struct
    {
        #region Private Variables

        // Gestion de l'etat de chargement generalement en deux parties :
        StateGraph loadingGraph;
        /// <summary>
        /// Each graph is created at the start of a load or unload and set to null when it ends.
        /// </summary>
        StateGraph unloadingGraph;

        // Les deux etats possibles :
        State stateScenesLoading;
        State stateScenesUnloading;
        State stateSpecificLoading;
        State stateSpecificUnloading;

        /// <summary>
        /// Null means no operation is in flight; a new scene is started only after the previous one
        /// is done.
        /// </summary>
        AsyncOperation opLoading;
        AsyncOperation opUnloading;

        // On iterne le numero de scene :
        int indexScene;

        // Le dictionnaire :
        private Dictionary<T3, GameObject> dicReferencedObjects;
        #endregion Private Variables

        #region Protected Variables
        /// <summary>
        /// Scenes in load order; the first one becomes the active scene when scene loading ends.
        /// </summary>
        protected List<Scene> lstScenes;
        #endregion Protected Variables

        #region Abstract Methods
        /// <summary>
        /// Called on every loading poll, so it must keep returning the same names in the same order
        /// for indexScene to match.
        /// </summary>
        protected abstract string[] GetScenesName();
        protected abstract void OnScenesLoaded();
        protected abstract void OnScenesUnloaded();
        #endregion Abstract Methods

        #region Constructor
        public AbstractScenesActivity()
        {
        }

        #region Protected Methods
        /// <summary>
        /// Returns null when no scenes are indexed or the id is unknown, and likewise for GetObject
        /// and GetComponent.
        /// </summary>
        protected T4 GetInterface<T4>(T3 id) where T4 : class
        {
            if (ReferenceEquals(dicReferencedObjects, null) || !dicReferencedObjects.ContainsKey(id))
            {
                return null;
            }

            return InterfaceHelper.GetInterface<T4>(dicReferencedObjects[id]);
        }

        protected GameObject GetObject(T3 id)
        {
            if (ReferenceEquals(dicReferencedObjects, null) || !dicReferencedObjects.ContainsKey(id))
            {
                return null;
            }

            return dicReferencedObjects[id];
        }

        protected T4 GetComponent<T4>(T3 id) where T4 : UnityEngine.Component
        {
            if (ReferenceEquals(dicReferencedObjects, null) || !dicReferencedObjects.ContainsKey(id))
            {
                return null;
            }

            // Looks only on the indexed object itself, not its children.
            return dicReferencedObjects[id].GetComponent<T4>();
        }

        protected void UpdateReferencedObjects()
        {
            // With no scenes the index becomes null, so every lookup returns null.
            if (ReferenceEquals(lstScenes, null) || lstScenes.Count == 0) {
				dicReferencedObjects = null;
				return;
			}

            // Rebuilt from scratch each call, so objects added to the scenes later are not found
            // until this runs again.
            dicReferencedObjects = new Dictionary<T3, GameObject>();

            foreach (var scene in lstScenes)
            {
                foreach (var go in scene.GetRootGameObjects())
                {
                    // GetComponentsInChildren without arguments skips inactive objects, so T2
                    // components on inactive objects are not indexed.
                    foreach (var unit in go.GetComponentsInChildren <T2>())
                    {
                        // The first object found with an id keeps it; later duplicates are logged
                        // and ignored.
                        if (dicReferencedObjects.ContainsKey(unit.Id))
                        {
                            Debug.LogError("Oject Reference " + unit.Id + " must be assigned to only one object in scene " + scene.name);
                        }
                        else {
                            dicReferencedObjects.Add(unit.Id, unit.gameObject);
                        }
                    }
                }
            }
        }
        #endregion Protected Methods

        #endregion Constructor

        #region StateGraph Callbacks

        // Etat LOADING :
        protected override void OnStateLoadingBegin()
        {
            // New states are created on each load, so no phase state carries over from a previous
            // load.
            loadingGraph = new StateGraph();

            // On creere les deux etats utiles :
            stateScenesLoading = new State("stateScenesLoading", StateLoadingScenesBegin, StateLoadingScenesUpdate, StateLoadingScenesEnd);
            stateSpecificLoading = new State("stateSpecificLoading", StateLoadingSpecificBegin, StateLoadingSpecificUpdate, StateLoadingSpecificEnd);
            loadingGraph.ChangeState(stateScenesLoading);
        }

        protected override void OnStateLoadingUpdate()
        {
            loadingGraph.Update();
        }

        protected override void OnStateLoadingEnd()
        {
            // Stopping the nested graph runs the end callback of whichever phase was current.
            loadingGraph.StopState();

            stateScenesLoading = null;
            stateSpecificLoading = null;
            loadingGraph = null;
        }

        // Etat UNLOADING :
        protected override void OnStateUnloadingBegin()
        {
            unloadingGraph = new StateGraph();
            stateScenesUnloading = new State("stateScenesUnloading", StateUnloadingScenesBegin, StateUnloadingScenesUpdate, StateUnloadingScenesEnd);
            stateSpecificUnloading = new State("stateSpecificUnloading", StateUnloadingSpecificBegin, StateUnloadingSpecificUpdate, StateUnloadingSpecificEnd);

            // The specific phase is undone before the scenes, the reverse of loading order.
            if (HasSpecificLoading())
            {
                unloadingGraph.ChangeState(stateSpecificUnloading);
            }
            else {
                unloadingGraph.ChangeState(stateScenesUnloading);
            }
        }

        protected override void OnStateUnloadingUpdate()
        {
            unloadingGraph.Update();
        }

        protected override void OnStateUnloadingEnd()
        {
            // Ends the current nested phase, normally after OnUnloadingEnd has already stopped the
            // outer state.
            unloadingGraph.StopState();

            unloadingGraph = null;
        }
        #endregion StateGraph Callbacks

        #region State Callbacks
        private void StateLoadingScenesBegin(object param)
        {
            lstScenes = new List<Scene>();
            // Starts again from the first name; lstScenes is a new list each load.
            indexScene = 0;
            opLoading = null;
        }

        private void StateLoadingScenesUpdate()
        {
			if (indexScene >= 0)
			{
                if (ReferenceEquals(opLoading, null))
				{
					// With names {"A","B"}: one poll starts A, later polls wait for isDone and
					// record it, then B follows; when indexScene reaches 2, the index is built and
					// loading moves on.
					if (indexScene < GetScenesName ().Length) {
                        opLoading = SceneManager.LoadSceneAsync(GetScenesName()[indexScene], LoadSceneMode.Additive);
					} else {
                        // Runs once all scenes are in, so OnScenesLoaded can already use the
                        // lookup methods.
                        UpdateReferencedObjects();
                        OnScenesLoaded ();

                        if (HasSpecificLoading()) {
							loadingGraph.ChangeState (stateSpecificLoading);
						}
						else {
							OnLoadingEnd ();
						}
					}
				}
                else if (opLoading.isDone)
                {
                    // Recorded by name only once the async load is done, then the next poll starts
                    // the following scene.
                    lstScenes.Add(SceneManager.GetSceneByName(GetScenesName()[indexScene]));
                    opLoading = null;
                    indexScene++;
                }
            }
        }

        private void StateLoadingScenesEnd()
        {
            // Runs when scene loading ends, whether moving on to the specific phase or stopping
            // the loading graph.
            SceneManager.SetActiveScene(lstScenes[0]);
        }

        private void StateUnloadingScenesBegin(object param)
        {
            // Moves the active scene to SceneManager's first loaded scene, away from lstScenes[0],
            // which is set active at load end.
            SceneManager.SetActiveScene(SceneManager.GetSceneAt(0));
            indexScene = 0;
            opUnloading = null;
        }

        private void StateUnloadingScenesUpdate()
        {
            if (indexScene >= 0)
            {
                if (ReferenceEquals(opUnloading, null))
                {
                    // Unloads in load order, one scene per completed operation; once all are done,
                    // OnUnloadingEnd ends the outer unloading state.
                    if (indexScene < lstScenes.Count) {
                        opUnloading = SceneManager.UnloadSceneAsync (lstScenes [indexScene]);
                    }
					else {
						OnUnloadingEnd ();
					}
                }
                else if (opUnloading.isDone)
                {
                    // Clearing the operation lets the next poll start unloading the following
                    // scene.
                    opUnloading = null;
                    indexScene++;
                }
            }
        }

        private void StateUnloadingScenesEnd()
        {
            // lstScenes is set to null before UpdateReferencedObjects, so the index becomes null
            // and lookups return null.
            lstScenes.Clear();
            lstScenes = null;
            UpdateReferencedObjects();

            OnScenesUnloaded();
            // Called after the scenes are gone so their assets can be released.
            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// Ends the whole loading state, not just the specific phase.
        /// </summary>
        protected void OnSpecificLoadingEnd() {
			OnLoadingEnd ();
		}

		protected void OnSpecificUnloadingEnd() {
			// Leaving the specific phase runs StateUnloadingSpecificEnd, then scene unloading
			// begins.
			unloadingGraph.ChangeState (stateScenesUnloading);
		}

		protected virtual void StateLoadingSpecificBegin(object param)
		{
		}

		protected virtual void StateLoadingSpecificUpdate() {
		}

		protected virtual void StateLoadingSpecificEnd() {
		}

		protected virtual void StateUnloadingSpecificBegin (object param)
		{
		}

		protected virtual void StateUnloadingSpecificUpdate() {
		}

		protected virtual void StateUnloadingSpecificEnd() {
		}

		/// <summary>
		/// Controls both the specific loading and the specific unloading phase; the default false
		/// skips both.
		/// </summary>
		protected virtual bool HasSpecificLoading() {
			return false;
		}
		#endregion State Callbacks
	}
}
