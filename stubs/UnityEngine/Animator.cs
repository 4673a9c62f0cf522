// Stand-in for the Unity engine's Animator (parameters, triggers, current state; no clips), AnimatorStateInfo and
// StateMachineBehaviour. Transitions are immediate: the host fills a trigger-to-state table (AddTransition) and hooks
// StateMachineBehaviours to states (AddBehaviour). Not Unity's source; written from the game's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // set by the host on the prefab; Instantiate shares these tables with the copy
        Dictionary<string, string> transitions = new Dictionary<string, string>();
        Dictionary<string, List<StateMachineBehaviour>> stateBehaviours = new Dictionary<string, List<StateMachineBehaviour>>();
        string state = "";
        [NonSerialized] Dictionary<string, object> parameters;

        Dictionary<string, object> Params => parameters ?? (parameters = new Dictionary<string, object>());

        // ---- host-only ----
        public void AddTransition(string trigger, string toState) => transitions[trigger] = toState;

        public void AddBehaviour(string inState, StateMachineBehaviour behaviour)
        {
            if (!stateBehaviours.TryGetValue(inState, out var list)) stateBehaviours[inState] = list = new List<StateMachineBehaviour>();
            list.Add(behaviour);
        }

        // ---- Unity API ----
        public void SetTrigger(string name)
        {
            if (transitions.TryGetValue(name, out string to)) Play(to);
        }

        public void SetBool(string name, bool value) => Params[name] = value;
        public bool GetBool(string name) => Params.TryGetValue(name, out object v) && v is bool b && b;
        public void SetFloat(string name, float value) => Params[name] = value;
        public void SetInteger(string name, int value) => Params[name] = value;

        public void Play(string stateName)
        {
            string old = state;
            if (stateBehaviours.TryGetValue(old, out var exits))
                foreach (StateMachineBehaviour s in exits.ToArray()) s.OnStateExit(this, new AnimatorStateInfo(old), 0);
            state = stateName;
            if (stateBehaviours.TryGetValue(stateName, out var enters))
                foreach (StateMachineBehaviour s in enters.ToArray()) s.OnStateEnter(this, new AnimatorStateInfo(stateName), 0);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
        public bool IsInTransition(int layerIndex) => false;
    }

    public struct AnimatorStateInfo
    {
        readonly string stateName;
        internal AnimatorStateInfo(string name) { stateName = name; }
        public bool IsName(string name) => stateName == name;
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
}
