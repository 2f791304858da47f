// Stand-in for PlayMaker's Fsm, FsmState and FsmTransition: a graph of named states, each with its
// actions and its transitions (event name -> state name), switched at once by Event.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker {
	[Serializable]
	public class FsmTransition {
		public string EventName;
		public string ToState;
		public FsmTransition(string eventName, string toState) { EventName = eventName; ToState = toState; }
	}

	[Serializable]
	public class FsmState {
		public string Name;
		public FsmStateAction[] Actions = new FsmStateAction[0];
		public FsmTransition[] Transitions = new FsmTransition[0];

		public FsmState(string name) { Name = name; }

		// Builder: adds "on eventName go to toState"; returns this state for chaining.
		public FsmState AddTransition(string eventName, string toState) {
			Array.Resize(ref Transitions, Transitions.Length + 1);
			Transitions[Transitions.Length - 1] = new FsmTransition(eventName, toState);
			return this;
		}

		internal FsmTransition Find(string eventName) {
			foreach (FsmTransition t in Transitions) if (t.EventName == eventName) return t;
			return null;
		}
	}

	[Serializable]
	public class Fsm {
		public const string FinishedEvent = "FINISHED";
		public string StartState;	// name of the state entered on Start; the first added state if unset
		public List<FsmState> States = new List<FsmState>();
		public List<FsmTransition> GlobalTransitions = new List<FsmTransition>();	// taken from any state
		// Run-time state; the graph is the fields above, which a scene builds.
		[NonSerialized] PlayMakerFSM owner;
		[NonSerialized] FsmState active, previous;
		[NonSerialized] FsmTransition last;
		[NonSerialized] bool started, exiting;
		[NonSerialized] int serial;	// counts state entries, so a loop over actions stops once its state was left or re-entered

		public FsmState ActiveState { get { return active; } }
		public FsmState PreviousActiveState { get { return previous; } }
		public FsmTransition LastTransition { get { return last; } }
		public string ActiveStateName { get { return active != null ? active.Name : null; } }
		public GameObject GameObject { get { return owner != null ? owner.gameObject : null; } }

		// Builder: adds a state holding these actions; returns it for AddTransition.
		public FsmState AddState(string name, params FsmStateAction[] actions) {
			FsmState s = new FsmState(name);
			s.Actions = actions ?? new FsmStateAction[0];
			States.Add(s);
			if (StartState == null) StartState = name;
			foreach (FsmStateAction a in s.Actions) a.Reset();
			BindState(s);
			return s;
		}

		// Builder: an event that leaves any state for toState (a state's own transition wins).
		public Fsm AddGlobalTransition(string eventName, string toState) {
			GlobalTransitions.Add(new FsmTransition(eventName, toState));
			return this;
		}

		public FsmState GetState(string name) {
			foreach (FsmState s in States) if (s.Name == name) return s;
			return null;
		}

		internal void Bind(PlayMakerFSM fsm, bool force = false) {
			if (owner == fsm && !force) return;
			owner = fsm;
			foreach (FsmState s in States) BindState(s);
		}

		void BindState(FsmState s) {
			foreach (FsmStateAction a in s.Actions) {
				a.Fsm = this;
				a.State = s;
				a.Owner = GameObject;
			}
		}

		// Enters the start state (once); an event sent before that starts the Fsm first.
		public void Start() {
			if (started) return;
			started = true;
			FsmState s = GetState(StartState);
			if (s != null) Enter(s);
		}

		public void Event(string eventName) {
			if (!started) Start();
			if (active == null || exiting) return;
			FsmTransition t = active.Find(eventName);
			if (t == null) foreach (FsmTransition g in GlobalTransitions) if (g.EventName == eventName) { t = g; break; }
			if (t == null) return;
			FsmState to = GetState(t.ToState);
			if (to == null) {
				Debug.LogWarning("PlayMaker: no state " + t.ToState + " for event " + eventName);
				return;
			}
			FsmState from = active;
			exiting = true;
			try {
				foreach (FsmStateAction a in from.Actions) Call(a, 2);
			} finally { exiting = false; }
			previous = from;
			last = t;
			Enter(to);
		}

		void Enter(FsmState s) {
			active = s;
			int n = ++serial;
			foreach (FsmStateAction a in s.Actions) a.Finished = false;
			foreach (FsmStateAction a in s.Actions) {
				Call(a, 0);
				if (a.Finished && CheckFinished(s) || serial != n) return;
			}
		}

		// Each frame: OnUpdate of the active state's unfinished actions.
		public void Update() {
			FsmState s = active;
			if (s == null) return;
			int n = serial;
			foreach (FsmStateAction a in s.Actions) {
				if (a.Finished) continue;
				Call(a, 1);
				if (a.Finished && CheckFinished(s) || serial != n) return;
			}
		}

		void Call(FsmStateAction a, int what) {
			a.calls++;
			try {
				if (what == 0) a.OnEnter();
				else if (what == 1) a.OnUpdate();
				else a.OnExit();
			} finally { a.calls--; }
		}

		// Raises FINISHED when s is active and all its actions are done; true if it did.
		internal bool CheckFinished(FsmState s) {
			if (s == null || active != s || exiting) return false;
			foreach (FsmStateAction a in s.Actions) if (!a.Finished) return false;
			Event(FinishedEvent);
			return true;
		}
	}
}
