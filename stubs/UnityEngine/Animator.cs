// Stand-in for Unity's Animator, AnimatorStateInfo and StateMachineBehaviour (plain; animates nothing).
// No controller asset: the host says what the controller would (AddState, AddTransition, SetDefault) on layer 0,
// "Base Layer"; time passes with Host.Tick; each state change is a report line "anim: <object> -> <state>".
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string name;
        public float length { get; internal set; }
        public float normalizedTime { get; internal set; }
        public int fullPathHash { get { return Animator.StringToHash("Base Layer." + name); } }
        public bool IsName(string name) { return name == this.name || name == "Base Layer." + this.name; }
    }

    public partial class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public partial class Animator : Behaviour
    {
        class State { public string name; public float length; public bool loop; public StateMachineBehaviour[] behaviours; }
        class Transition { public string from, to, trigger; public Func<Animator, bool> when; }

        // the controller asset: a copy made by Instantiate shares it and starts at its default state
        class Controller : Object { public Dictionary<string, State> states = new Dictionary<string, State>(); public List<Transition> transitions = new List<Transition>(); public string defaultState; }
        Controller ctrl = new Controller();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly HashSet<string> triggers = new HashSet<string>();
        State current, pending;
        float time, pendingTime;
        bool entered;

        public float speed { get; set; } = 1f;

        static Animator()
        {
            Host.Tick += dt =>
            {
                foreach (Animator a in FindObjectsOfType<Animator>())
                    if (a != null && a.enabled && a.gameObject.activeInHierarchy) a.Step(dt * a.speed);
            };
        }

        // ---- host side: what the controller asset would say ----
        public Animator AddState(string name, float length, params StateMachineBehaviour[] behaviours) { return AddState(name, length, false, behaviours); }

        public Animator AddState(string name, float length, bool loop, params StateMachineBehaviour[] behaviours)
        {
            ctrl.states[name] = new State { name = name, length = length, loop = loop, behaviours = behaviours };
            return this;
        }

        // from may be "Any". Taken when the trigger (if given) is set and the condition (if given) holds; the trigger is
        // consumed. With neither, taken when the from-state's length has passed (exit time).
        public Animator AddTransition(string from, string to, string trigger = null, Func<Animator, bool> when = null)
        {
            ctrl.transitions.Add(new Transition { from = from, to = to, trigger = trigger, when = when });
            return this;
        }

        // the entry state; entered (OnStateEnter) at the first update. A state whose length ends goes back to it
        // unless the state loops, is the default itself, or has an exit-time transition.
        public Animator SetDefault(string state)
        {
            ctrl.defaultState = state;
            if (current == null) { current = Find(state); time = 0; entered = false; }
            return this;
        }

        // ---- Unity API ----
        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name) h = (h ^ c) * 16777619;
            return (int)h;
        }

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
        public void SetTrigger(string name) { triggers.Add(name); }

        // applied at the next animator update, as in Unity
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            pending = Find(stateName);
            pendingTime = normalizedTime;
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity)
        {
            Play(stateName, layer, normalizedTimeOffset);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (current == null) return new AnimatorStateInfo();
            return new AnimatorStateInfo { name = current.name, length = current.length, normalizedTime = current.length > 0 ? time / current.length : 1f };
        }

        // a state the host did not add: 1 s long, no behaviours
        State Find(string name)
        {
            if (name.StartsWith("Base Layer.")) name = name.Substring(11);
            State s;
            if (!ctrl.states.TryGetValue(name, out s)) ctrl.states[name] = s = new State { name = name, length = 1f, behaviours = new StateMachineBehaviour[0] };
            return s;
        }

        void Step(float dt)
        {
            if (pending != null)
            {
                State p = pending;
                pending = null;
                if (p != current || !float.IsNegativeInfinity(pendingTime)) Go(p, float.IsNegativeInfinity(pendingTime) ? 0 : pendingTime);
            }
            if (current == null && ctrl.defaultState != null) { current = Find(ctrl.defaultState); time = 0; entered = false; }
            if (current == null) return;
            if (!entered) Enter();
            time += dt;
            foreach (StateMachineBehaviour b in current.behaviours) b.OnStateUpdate(this, GetCurrentAnimatorStateInfo(0), 0);
            bool ended = time >= current.length;
            Transition t = ctrl.transitions.Find(x =>
                (x.from == "Any" ? x.to != current.name || x.trigger != null : x.from == current.name)
                && (x.trigger == null && x.when == null ? ended
                    : (x.trigger == null || triggers.Contains(x.trigger)) && (x.when == null || x.when(this))));
            if (t != null)
            {
                triggers.Remove(t.trigger);
                Go(Find(t.to), 0);
            }
            else if (ended && !current.loop && ctrl.defaultState != null && current.name != ctrl.defaultState) Go(Find(ctrl.defaultState), 0);
        }

        void Go(State s, float normalizedTime)
        {
            if (current != null && entered)
                foreach (StateMachineBehaviour b in current.behaviours) b.OnStateExit(this, GetCurrentAnimatorStateInfo(0), 0);
            current = s;
            time = normalizedTime * s.length;
            Enter();
        }

        void Enter()
        {
            entered = true;
            Host.Report("anim: " + gameObject.name + " -> " + current.name);
            foreach (StateMachineBehaviour b in current.behaviours) b.OnStateEnter(this, GetCurrentAnimatorStateInfo(0), 0);
        }
    }
}
