// Stand-in for UnityEngine's Animator and RuntimeAnimatorController (Unity engine): a trigger → (layer, state) table.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // Stand-in API: Triggers maps a trigger to the (layer, state) it leads to. A trigger with no entry named
    // "triggerX" leads layer 0 to "stateX"; other unknown triggers are dropped. Every layer starts in "stateOff".
    // ExitTimes maps a state to the length of its clip and the state it hands on to then (an exit-time transition).
    public partial class RuntimeAnimatorController : Object
    {
        public Dictionary<string, (int layer, string state)> Triggers = new Dictionary<string, (int layer, string state)>();
        public Dictionary<string, (float length, string next)> ExitTimes = new Dictionary<string, (float length, string next)>();
    }

    public partial struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return state != null && (name == state || name.EndsWith("." + state)); }
    }

    // SetTrigger takes effect at the start of the next FrameLoop.Step (before Start/Update of behaviours),
    // while the Animator is active and enabled; until then the layer is in transition to the trigger's state.
    // Disabling the Animator (or its object) returns every layer to "stateOff" and drops pending triggers, as Unity does.
    public partial class Animator : Behaviour
    {
        public const string DefaultState = "stateOff";
        internal static readonly List<Animator> all = new List<Animator>();
        [NonSerialized] readonly Dictionary<int, string> states = new Dictionary<int, string>();
        [NonSerialized] readonly Dictionary<int, float> entered = new Dictionary<int, float>();
        [NonSerialized] readonly List<string> triggers = new List<string>();
        RuntimeAnimatorController controller;

        public Animator() { all.Add(this); }

        public RuntimeAnimatorController runtimeAnimatorController { get { return controller; } set { controller = value; Rebind(); } }
        public bool isInitialized { get { return isActiveAndEnabled; } }

        public void SetTrigger(string name) { triggers.Add(name); }
        public void ResetTrigger(string name) { triggers.RemoveAll(t => t == name); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = states.TryGetValue(layerIndex, out var s) ? s : DefaultState }; }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = triggers.Select(Target).LastOrDefault(to => to?.layer == layerIndex)?.state }; }
        public bool IsInTransition(int layerIndex) { return triggers.Any(t => Target(t)?.layer == layerIndex); }
        public void Rebind() { states.Clear(); entered.Clear(); triggers.Clear(); }

        (int layer, string state)? Target(string t)
        {
            if (controller != null && controller.Triggers.TryGetValue(t, out var to)) return to;
            return t.StartsWith("trigger") ? (0, "state" + t.Substring(7)) : null;
        }

        internal void ApplyTriggers()
        {
            foreach (var to in triggers.Select(Target).Where(to => to != null).ToList()) Enter(to.Value.layer, to.Value.state);
            triggers.Clear();
            if (controller == null) return;
            foreach (var layer in states.Keys.ToList())
                if (controller.ExitTimes.TryGetValue(states[layer], out var exit) && Time.time - entered[layer] >= exit.length) Enter(layer, exit.next);
        }

        void Enter(int layer, string state) { states[layer] = state; entered[layer] = Time.time; }

        internal override void OnDisableInternal() { Rebind(); }
    }
}
