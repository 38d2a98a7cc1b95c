/*
 * Runs a list of activities through a three-state cycle: load the wanted activity, run it, then
 * unload it and load the next. Navigation methods only record wantedActivityIndex and ask the
 * running activity to stop. StateActivityUpdate polls until the activity reports stopped, and the
 * unload callback then loads the wanted activity, or stops the graph if the index is negative.
 * isBusy and waitingActivityStopped reject navigation during loading, unloading, an activity's
 * working phase or a pending stop. Each state attaches the activity's event handlers at its begin
 * and detaches them at its end, so only the current activity's events reach the application.
 */
using System.Collections.Generic;
using Telletia.Unity.Common;
using UnityEngine;

namespace Telletia.Unity.Activity
{
    public abstract class AbstractActivitiesApplication<T> : StateGraphMB where T : IActivity
    {
        [SerializeField]
        private int firstPlatformSceneIndex = 1;

        private State stateLoadingActivity;
        private State stateActivity;
        private State stateUnloadingActivity;

        /// <summary>
        /// currentActivityIndex is the activity being loaded, run or unloaded. wantedActivityIndex
        /// is the target chosen by navigation; it is copied into currentActivityIndex when loading
        /// begins, and a negative value makes unloading end the graph instead.
        /// </summary>
        protected int currentActivityIndex;
        protected int wantedActivityIndex;

        private List<T> activities;

        /// <summary>
        /// True from loading begin to loading end, from unloading begin to unloading end, and
        /// between an activity's WorkingBegin and WorkingEnd.
        /// </summary>
        private bool isBusy = false;

        /// <summary>
        /// Set when a stop is requested and cleared when the next activity starts running, so a
        /// second navigation request cannot overwrite the pending target.
        /// </summary>
        private bool waitingActivityStopped = false;

        /// <summary>
        /// Starts at the enum's default value, so the first Update with a known device orientation
        /// reports a change unless Screen.orientation equals that default.
        /// </summary>
        private ScreenOrientation currentScreenOrientation;

        /// <summary>
        /// Called once in Awake; the list is kept for the whole life of the application and indexed
        /// by both activity indices.
        /// </summary>
        protected abstract List<T> GetActivites();
        /// <summary>
        /// Used only by GoToHomeActivity, and not range-checked there.
        /// </summary>
        protected abstract int GetHomeActivityIndex();

        protected AbstractActivitiesApplication()
        {
        }

        /// <summary>
        /// The states must exist before Start enters the loading state, which is why they are built
        /// here rather than in Start.
        /// </summary>
        protected virtual void Awake()
        {
            stateLoadingActivity = new State("ApplicationGraph:LoadingActivity", StateLoadingActivityBegin, StateLoadingActivityUpdate,
                                             StateLoadingActivityEnd);
            stateActivity = new State("ApplicationGraph:Activity", StateActivityBegin, StateActivityUpdate,
                                      StateActivityEnd);
            stateUnloadingActivity = new State("ApplicationGraph:UnloadingActivity", StateUnloadingActivityBegin,
                                               StateUnloadingActivityUpdate, StateUnloadingActivityEnd);
            activities = GetActivites();
        }

        protected virtual void Start()
        {
            // On intialise
            Initialize();

            // On va a l'accueil
            wantedActivityIndex = 0;
            // Enters loading with index 0; StateLoadingActivityBegin copies that index into
            // currentActivityIndex.
            ChangeState(stateLoadingActivity);
        }

        /// <summary>
        /// The current state's update runs before the orientation check, so an activity may see one
        /// frame with the old orientation.
        /// </summary>
        protected override void Update()
        {
            // On appelle le comportement de l'etat :
            base.Update();

            // On regarde si l'on a besoin de changer le contenu...
            if (HasScreenOrientationChanged())
            {
                // Stored before notifying, so one orientation change is reported once.
                currentScreenOrientation = Screen.orientation;
                OnScreenOrientationChanged(currentScreenOrientation);
            }
        }

        /// <summary>
        /// Hook called right after the running activity has been asked to stop.
        /// </summary>
        protected virtual void OnActivityStop()
        {
        }

        // Gestion de l'orientation de l'ecran :
        protected virtual void OnScreenOrientationChanged(ScreenOrientation screenOrientation)
        {
            // Si on n'est pas en cours d'arret...
            if (!IsStopped())
            {
                // On envoit a l'activite courante...
                activities[currentActivityIndex].OnScreenOrientationChanged(Screen.orientation);
            }
        }

        // Methode a ajouter ou redefinir dans les classes heritant de cette classe :
        protected virtual void Initialize()
        {
        }

        // Methode pour aller a une activite en fonction de son index :
        protected void GoToActivity(int index)
        {
            // Requests made while busy or while a stop is pending are dropped silently, not
            // queued.
            if (waitingActivityStopped || IsBusy())
            {
                return;
            }

            // Out-of-range indices are ignored; with 3 activities, GoToActivity(5) or
            // GoToActivity(-1) does nothing.
            if (index < activities.Count && index >= 0)
            {
                wantedActivityIndex = index;
                // If the graph is not in the activity state, StopActivity does nothing, yet
                // wantedActivityIndex has already been overwritten.
                StopActivity();
            }
        }

        // Methode pour directement aller a l'activite suivante :
        protected virtual void GoToNextActivity()
        {
            if (waitingActivityStopped || IsBusy())
            {
                return;
            }

            // Wraps around: with 3 activities, next from index 2 gives 0.
            if (currentActivityIndex < activities.Count - 1)
            {
                wantedActivityIndex = currentActivityIndex + 1;
            }
            else
            {
                wantedActivityIndex = 0;
            }

            StopActivity();
        }

        // Methode pour directement aller a l'activite precedente :
        protected virtual void GoToPreviousActivity()
        {
            if (waitingActivityStopped || IsBusy())
            {
                return;
            }

            // Does not wrap: previous from index 0 gives 0 again, which still stops, unloads and
            // reloads activity 0.
            if (currentActivityIndex > 0)
            {
                wantedActivityIndex = currentActivityIndex - 1;
            }
            else
            {
                wantedActivityIndex = 0;
            }

            StopActivity();
        }

        // Methode pour directement aller a l'accueil :
        protected virtual void GoToHomeActivity()
        {
            if (waitingActivityStopped || IsBusy())
            {
                return;
            }

            // The returned index is not range-checked; a negative value makes OnActivityUnloaded
            // stop the graph.
            wantedActivityIndex = GetHomeActivityIndex();
            StopActivity();
        }

        // Methode pour interrompre l'activite courante :
        protected virtual void StopActivity()
        {
            // Acts only while an activity is running. The flag is set before Stop so
            // StateActivityUpdate starts polling IsStopped; Stop may finish at once when the
            // activity has no exit phase.
            if (GetState() == stateActivity)
            {
                waitingActivityStopped = true;
                activities[currentActivityIndex].Stop();
                OnActivityStop();
            }
        }

        // Etats multiples, changements de scenes :
        protected virtual void StateLoadingActivityBegin(object param)
        {
            // Blocks navigation until StateLoadingActivityEnd clears it.
            isBusy = true;
            currentActivityIndex = wantedActivityIndex;

            // Subscribes before Load because the activity may finish loading synchronously inside
            // Load and raise IsLoaded at once.
            activities[currentActivityIndex].IsLoaded += OnActivityLoaded;
            activities[currentActivityIndex].Load();
        }

        protected virtual void OnActivityLoaded()
        {
            // Runs from within the activity's own loading-end call; leaving the loading state
            // unsubscribes this handler.
            ChangeState(stateActivity);
        }

        protected virtual void StateLoadingActivityUpdate()
        {
            // Ticks the activity every frame so its loading graph can poll asynchronous work.
            activities[currentActivityIndex].Update();
        }

        protected virtual void StateLoadingActivityEnd()
        {
            // Detached so a later load of the same activity does not call this handler twice.
            activities[currentActivityIndex].IsLoaded -= OnActivityLoaded;
            isBusy = false;
        }

        protected virtual void StateActivityBegin(object param)
        {
            // Clears any pending stop so navigation is accepted again once this activity runs.
            waitingActivityStopped = false;

            // Handlers are attached before Start so events raised while the run state begins are
            // caught.
            activities[currentActivityIndex].WorkingBegin += OnActivityWorkingBegin;
            activities[currentActivityIndex].WorkingEnd += OnActivityWorkingEnd;
            activities[currentActivityIndex].ResultReached += OnActivityResult;
            activities[currentActivityIndex].Start();
        }

        protected virtual void OnActivityWorkingBegin()
        {
            isBusy = true;
        }

        protected virtual void OnActivityWorkingEnd()
        {
            isBusy = false;
        }

        // Methode pour gerer les retours d'activite :
        protected virtual void OnActivityResult(ActivityResultCode result)
        {
            // GOTO_HOME and any other code, including unknown ones, lead to the home activity.
            switch (result)
            {
                case ActivityResultCode.GOTO_NEXT:
                    {
                        GoToNextActivity();
                    }
                    break;
                case ActivityResultCode.GOTO_PREVIOUS:
                    {
                        GoToPreviousActivity();
                    }
                    break;
                case ActivityResultCode.GOTO_HOME:
                default:
                    {
                        GoToHomeActivity();
                    }
                    break;
            }
        }

        protected virtual void StateActivityUpdate()
        {
            activities[currentActivityIndex].Update();

            // Polled every frame after a stop request; the switch to unloading waits until the
            // activity reports itself stopped.
            if (waitingActivityStopped)
            {
                if (activities[currentActivityIndex].IsStopped())
                {
                    ChangeState(stateUnloadingActivity);
                }
            }
        }

        protected virtual void StateActivityEnd()
        {
            // Detached on leaving the activity state, so results or working events from an
            // unloading activity are not seen.
            activities[currentActivityIndex].ResultReached -= OnActivityResult;
            activities[currentActivityIndex].WorkingBegin -= OnActivityWorkingBegin;
            activities[currentActivityIndex].WorkingEnd -= OnActivityWorkingEnd;
        }

        protected virtual void StateUnloadingActivityBegin(object param)
        {
            // Keeps navigation blocked for the whole unload.
            isBusy = true;
            // Subscribed before Unload for the same reason as loading: completion may be raised
            // synchronously.
            activities[currentActivityIndex].IsUnloaded += OnActivityUnloaded;
            activities[currentActivityIndex].Unload();
        }

        protected virtual void OnActivityUnloaded()
        {
            // A subclass can set wantedActivityIndex negative (it is protected), or
            // GetHomeActivityIndex can return a negative value, to end the graph after unloading.
            if (wantedActivityIndex >= 0)
            {
                ChangeState(stateLoadingActivity);
            }
            else
            {
                StopState();
            }
        }

        protected virtual void StateUnloadingActivityUpdate()
        {
            // Ticks the activity so its unloading graph can poll asynchronous scene unloads.
            activities[currentActivityIndex].Update();
        }

        protected virtual void StateUnloadingActivityEnd()
        {
            activities[currentActivityIndex].IsUnloaded -= OnActivityUnloaded;
            // Cleared only after the handler is removed, once the next state has been chosen.
            isBusy = false;
        }

        protected virtual bool HasScreenOrientationChanged()
        {
            // Unknown, face-up and face-down readings are ignored, so a screen change made while
            // the device lies flat is reported only once it is tilted again.
            switch (Input.deviceOrientation)
            {
                case DeviceOrientation.Unknown:
                case DeviceOrientation.FaceDown:
                case DeviceOrientation.FaceUp:
                    return false;
                default:
                    {
                        return (
                            Screen.orientation != currentScreenOrientation
                        );
                    }
            }
        }

        /// <summary>
        /// Reads only the flag; waitingActivityStopped is checked separately by each navigation
        /// method.
        /// </summary>
        private bool IsBusy()
        {
            return isBusy;
        }
    }
}
