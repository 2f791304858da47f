// Stand-in for PlayMaker's FsmStateAction and its action attributes: the base of every action in a state.
using System;
using UnityEngine;

namespace HutongGames.PlayMaker {
	// The actions' category and tooltip are for PlayMaker's editor; nothing reads them at run time.
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActionCategoryAttribute : Attribute {
		public ActionCategoryAttribute(string category) {}
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class TooltipAttribute : Attribute {
		public TooltipAttribute(string text) {}
	}

	public abstract class FsmStateAction {
		internal int calls;	// > 0 while the Fsm is inside one of this action's On* methods

		public Fsm Fsm { get; internal set; }
		public GameObject Owner { get; internal set; }
		public FsmState State { get; internal set; }
		public bool Finished { get; internal set; }

		public virtual void Reset() {}
		public virtual void OnEnter() {}
		public virtual void OnUpdate() {}
		public virtual void OnExit() {}

		// Marks the action done. When every action of its state is done and the state is
		// still active, the Fsm raises FINISHED: right after the current OnEnter/OnUpdate returns,
		// or at once when called from elsewhere.
		public void Finish() {
			Finished = true;
			if (calls == 0 && Fsm != null) Fsm.CheckFinished(State);
		}
	}
}
