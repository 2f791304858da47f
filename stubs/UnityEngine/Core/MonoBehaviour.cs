// Stand-in for the Unity engine's MonoBehaviour (coroutines, Invoke) and the yield instructions:
// YieldInstruction, Coroutine, WaitForSeconds, AsyncOperation, CustomYieldInstruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.StandIn;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		public bool useGUILayout = true;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value) {
			MethodInfo m = Engine.FindMethod(GetType(), methodName, value != null);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			IEnumerator e;
			try {
				e = m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { Engine.Convert(value, m.GetParameters()[0].ParameterType) }) as IEnumerator;
			} catch (TargetInvocationException x) { Engine.LogException(x.InnerException ?? x); return null; }
			if (e == null) { Debug.LogError("Coroutine '" + methodName + "' is not an IEnumerator method"); return null; }
			return Engine.StartRoutine(this, e, methodName);
		}
		public void StopCoroutine(string methodName) { Engine.StopRoutines(this, r => r.name == methodName); }
		public void StopCoroutine(IEnumerator routine) { Engine.StopRoutines(this, r => r.stack.Count > 0 && r.stack.ToArray()[r.stack.Count - 1] == routine); }
		public void StopCoroutine(Coroutine routine) { Engine.StopRoutines(this, r => r == routine); }
		public void StopAllCoroutines() { Engine.StopRoutines(this, r => true); }

		const string InvokeTag = "\u0001invoke:";
		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.StartRoutine(this, Invoker(methodName, time, repeatRate), InvokeTag + methodName);
		}
		IEnumerator Invoker(string methodName, float time, float repeatRate) {
			yield return new WaitForSeconds(time);
			while (true) {
				MethodInfo m = Engine.FindMethod(GetType(), methodName, false);
				if (m == null) { Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called."); yield break; }
				Engine.Call(this, m, m.GetParameters().Length == 0 ? null : new object[1]);
				if (repeatRate <= 0f) yield break;
				yield return new WaitForSeconds(repeatRate);
			}
		}
		public void CancelInvoke() { Engine.StopRoutines(this, r => r.name != null && r.name.StartsWith(InvokeTag)); }
		public void CancelInvoke(string methodName) { StopCoroutine(InvokeTag + methodName); }
		public bool IsInvoking(string methodName) { return Engine.routines.Exists(r => !r.done && r.owner == this && r.name == InvokeTag + methodName); }
		public bool IsInvoking() { return Engine.routines.Exists(r => !r.done && r.owner == this && r.name != null && r.name.StartsWith(InvokeTag)); }
	}

	public class YieldInstruction {}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal string name;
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

	public class AsyncOperation : YieldInstruction {
		internal bool done;
		public bool isDone { get { return done; } }
		public float progress { get { return done ? 1f : 0f; } }
		public int priority { get; set; }
		public bool allowSceneActivation { get; set; }
		public AsyncOperation() { allowSceneActivation = true; }
	}

	// A coroutine waits on it while keepWaiting is true (WWW derives from it).
	public abstract class CustomYieldInstruction : IEnumerator {
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() {}
	}
}
