// Stand-in for the engine's MonoBehaviour: Invoke family and coroutines on scaled game time, run by Engine's frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	/// <summary>
	/// These two, like any yield other than seconds, a coroutine, an AsyncOperation or a WWW,
	/// resume on the next frame through the yieldFrame check. Unity resumes WaitForEndOfFrame late
	/// in the same frame and WaitForFixedUpdate after the physics step.
	/// </summary>
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// Jumps from 0 to 1 when the host sets isDone. Unity reports fractional progress while the
		/// operation runs.
		/// </summary>
		public float progress { get { return isDone ? 1 : 0; } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingOn;
		internal float resumeAt;
		internal int yieldFrame;
		internal bool done;
		internal readonly string methodName;
		static readonly object NextFrame = new object();
		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.methodName = methodName;
			stack.Push(routine);
		}

		bool Waiting()
		{
			object w = waitingOn;
			if (w == null) return false;
			if (w is WaitForSeconds) return Time.time < resumeAt;
			if (w is Coroutine) return !((Coroutine)w).done;
			if (w is AsyncOperation) return !((AsyncOperation)w).isDone;
			if (w is WWW) return !((WWW)w).isDone;
			return false;
		}

		// Runs the routine until its next yield that has to wait; returns false once it has finished.
		internal void Advance(bool fresh)
		{
			if (!fresh && (Time.frameCount == yieldFrame || Waiting())) return;
			waitingOn = null;
			while (stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); done = true; stack.Clear(); return; }
				if (!more) { stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
				waitingOn = y ?? NextFrame;
				yieldFrame = Time.frameCount;
				if (y is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
			done = true;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		public bool useGUILayout = true;

		internal class InvokeEntry
		{
			public string method;
			public float due;
			public float repeat;
		}

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time)
		{
			invokes.Add(new InvokeEntry { method = methodName, due = Time.time + time, repeat = -1 });
		}
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			invokes.Add(new InvokeEntry { method = methodName, due = Time.time + time, repeat = repeatRate });
		}
		public void CancelInvoke() { invokes.Clear(); }
		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }
		public bool IsInvoking() { return invokes.Count > 0; }
		public bool IsInvoking(string methodName) { return invokes.Any(i => i.method == methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }
		Coroutine StartCoroutine(IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine(this, routine, name);
			coroutines.Add(c);
			c.Advance(true);
			if (c.done) coroutines.Remove(c);
			return c;
		}
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, Engine.NoArg); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			object r = Engine.CallMethod(this, methodName, value);
			return r is IEnumerator ? StartCoroutine((IEnumerator)r, methodName) : null;
		}
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in coroutines.Where(c => c.methodName == methodName).ToList()) { c.done = true; coroutines.Remove(c); }
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null) { routine.done = true; coroutines.Remove(routine); } }
		public void StopAllCoroutines()
		{
			foreach (Coroutine c in coroutines) c.done = true;
			coroutines.Clear();
		}

		internal void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToList())
			{
				if (destroyed) return;
				if (!invokes.Contains(e) || Time.time + 1e-5f < e.due) continue;
				if (e.repeat >= 0) e.due += Math.Max(e.repeat, 1e-4f);
				else invokes.Remove(e);
				if (!Engine.HasMethod(this, e.method)) Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + e.method + " couldn't be called.");
				else Engine.CallMethod(this, e.method, Engine.NoArg);
			}
		}

		internal void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				if (destroyed || !gameObject.activeInHierarchy) return;
				if (c.done) { coroutines.Remove(c); continue; }
				c.Advance(false);
				if (c.done) coroutines.Remove(c);
			}
		}
	}
}
