// Unity engine stand-in: YieldInstruction, Coroutine, WaitForSeconds, WaitForEndOfFrame (what a coroutine may yield).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal bool finished;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	// One running coroutine: a stack of enumerators (a yielded IEnumerator runs nested) and what it waits for.
	class Routine
	{
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator root;
		internal Coroutine handle = new Coroutine();
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float until;
		internal int step;
		internal bool done;

		/// <summary>
		/// WaitForEndOfFrame, null and any other yielded value count as ready at once; unlike
		/// Unity, nothing waits for the frame's end. WaitForSeconds gets 0.0001 s of slack.
		/// </summary>
		internal bool Ready()
		{
			if (wait is WaitForSeconds) return Time.time + 0.0001f >= until;
			if (wait is Coroutine) return ((Coroutine)wait).finished;
			if (wait is WWW) return ((WWW)wait).isDone;
			return true;
		}

		internal void Advance()
		{
			while (stack.Count > 0 && !done) {
				IEnumerator e = stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception x) { Debug.LogException(x); break; }
				if (!more) { stack.Pop(); continue; }
				if (e.Current is IEnumerator) { stack.Push((IEnumerator)e.Current); continue; }
				wait = e.Current;
				step = Engine.step;
				if (wait is WaitForSeconds) until = Time.time + ((WaitForSeconds)wait).seconds;
				if (!done) return;
			}
			Finish();
		}

		internal void Finish() { done = handle.finished = true; stack.Clear(); }
	}
}
