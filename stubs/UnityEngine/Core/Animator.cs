// Stand-in for UnityEngine's Animator and RuntimeAnimatorController (Unity engine): a trigger → (layer, state) table.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // Stand-in API: Triggers maps a trigger to the (layer, state) it leads to. A trigger with no entry named
    // "triggerX" leads layer 0 to "stateX"; other unknown triggers are dropped. Every layer starts in "stateOff".
    public partial class RuntimeAnimatorController : Object
    {
        public Dictionary<string, (int layer, string state)> Triggers = new Dictionary<string, (int layer, string state)>();
    }

    public partial struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return state != null && (name == state || name.EndsWith("." + state)); }
    }

    // SetTrigger takes effect at the start of the next FrameLoop.Step (before Start/Update of behaviours),
    // while the Animator is active and enabled; there are no transitions (IsInTransition is always false).
    // Disabling the Animator (or its object) returns every layer to "stateOff" and drops pending triggers, as Unity does.
    public partial class Animator : Behaviour
    {
        public const string DefaultState = "stateOff";
        internal static readonly List<Animator> all = new List<Animator>();
        [NonSerialized] readonly Dictionary<int, string> states = new Dictionary<int, string>();
        [NonSerialized] readonly List<string> triggers = new List<string>();
        RuntimeAnimatorController controller;
        public float speed = 1f;

        public Animator() { all.Add(this); }

        public RuntimeAnimatorController runtimeAnimatorController { get { return controller; } set { controller = value; Rebind(); } }
        public bool isInitialized { get { return isActiveAndEnabled; } }
        public int layerCount { get { return Math.Max(1, (controller?.Triggers.Values.Select(v => v.layer + 1).DefaultIfEmpty(1).Max() ?? 1)); } }

        public void SetTrigger(string name) { triggers.Add(name); }
        public void ResetTrigger(string name) { triggers.RemoveAll(t => t == name); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = states.TryGetValue(layerIndex, out var s) ? s : DefaultState }; }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
        public bool IsInTransition(int layerIndex) { return false; }
        public void Rebind() { states.Clear(); triggers.Clear(); }

        internal void ApplyTriggers()
        {
            foreach (var t in triggers.ToList())
            {
                if (controller != null && controller.Triggers.TryGetValue(t, out var to)) states[to.layer] = to.state;
                else if (t.StartsWith("trigger")) states[0] = "state" + t.Substring(7);
            }
            triggers.Clear();
        }

        internal override void OnDisableInternal() { Rebind(); }
    }
}
