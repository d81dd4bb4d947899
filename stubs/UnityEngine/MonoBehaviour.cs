// Unity engine stand-in: UnityEngine.MonoBehaviour, the base of the game's scripts (coroutines, print).
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnabled;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			bool found;
			IEnumerator e = Engine.Call(this, methodName, value, value != null, out found) as IEnumerator;
			if (e == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Engine.StartRoutine(this, e, methodName);
		}
		public void StopCoroutine(string methodName) { Engine.StopRoutines(this, r => r.name == methodName); }
		public void StopCoroutine(IEnumerator routine) { Engine.StopRoutines(this, r => r.root == routine); }
		public void StopCoroutine(Coroutine routine) { Engine.StopRoutines(this, r => r.handle == routine); }
		public void StopAllCoroutines() { Engine.StopRoutines(this, null); }

		public static void print(object message) { Debug.Log(message); }
	}
}
