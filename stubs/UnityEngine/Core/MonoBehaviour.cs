// Stand-in for the Unity engine's MonoBehaviour (coroutines) and the yield instructions:
// YieldInstruction, Coroutine, WaitForSeconds, AsyncOperation, CustomYieldInstruction.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.StandIn;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value) {
			MethodInfo m = Engine.FindMethod(GetType(), methodName, value != null);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			IEnumerator e;
			try {
				e = m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { Engine.Convert(value, m.GetParameters()[0].ParameterType) }) as IEnumerator;
			} catch (TargetInvocationException x) { Engine.LogException(x.InnerException ?? x); return null; }
			if (e == null) { Debug.LogError("Coroutine '" + methodName + "' is not an IEnumerator method"); return null; }
			return Engine.StartRoutine(this, e);
		}
		public void StopAllCoroutines() { Engine.StopRoutines(this); }
	}

	public class YieldInstruction {}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal object wait;
		internal int frame;
		internal float until;
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// This stub has no public isDone or progress, unlike Unity's AsyncOperation, so scripts can
	/// only yield on it and not poll it.
	/// </summary>
	public class AsyncOperation : YieldInstruction {
		internal bool done;
	}

	// A coroutine waits on it while keepWaiting is true (WWW derives from it).
	public abstract class CustomYieldInstruction : IEnumerator {
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() {}
	}
}
