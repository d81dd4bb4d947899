// Unity engine stand-in: Engine, not Unity's: the frame driver the Player and tests call (frames, messages, coroutines, destruction).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static bool QuitRequested;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<Object> doomed = new List<Object>();
		internal static int building, step;
		static Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		// One frame of 1/30 s: Start, Update, coroutines, LateUpdate, OnGUI (once, drawing nothing), end-of-frame waits, then the destroyed objects go.
		public static void RunFrame()
		{
			Time.frames++;
			Input.BeginFrame();
			int frameStart = ++step;
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.onEnabled && !b.started) { b.started = true; Message(b, "Start"); }
			foreach (MonoBehaviour b in behaviours.ToArray()) if (b.onEnabled && b.started) Message(b, "Update");
			StepRoutines(frameStart, false);
			foreach (MonoBehaviour b in behaviours.ToArray()) if (b.onEnabled && b.started) Message(b, "LateUpdate");
			foreach (MonoBehaviour b in behaviours.ToArray()) if (b.onEnabled && b.started) Message(b, "OnGUI");
			GUI.EndFrame();
			StepRoutines(++step, true);
			// Destroy takes effect only here, after the end-of-frame coroutines, where Unity
			// destroys objects after the Update loop and before rendering. The loop repeats
			// because an OnDisable or OnDestroy that Kill sends may queue more objects in doomed.
			while (doomed.Count > 0) {
				Object[] list = doomed.ToArray();
				doomed.Clear();
				foreach (Object o in list) Kill(o);
			}
			Input.EndFrame();
		}

		// Destroys every object and forgets loaded assets, time and input (tests start clean). Resources.Register bindings stay.
		public static void Reset()
		{
			// Rounds, since an OnDestroy may make new objects (a singleton's host).
			for (int i = 0; i < 10 && objects.Count > 0; i++) foreach (GameObject g in objects.ToArray()) Kill(g);
			objects.Clear();
			behaviours.Clear();
			routines.Clear();
			doomed.Clear();
			step = building = Time.frames = 0;
			QuitRequested = false;
			Application.openedURL = null;
			Resources.cache.Clear();
			Input.Reset();
			PlayerPrefs.prefs = null;
		}

		static void StepRoutines(int phase, bool endOfFrame)
		{
			// Repeats so a coroutine waiting on one that just finished goes on in the same frame.
			for (bool again = true; again;) {
				again = false;
				foreach (Routine r in routines.ToArray())
					if (!r.done && r.step < phase && r.wait is WaitForEndOfFrame == endOfFrame && r.Ready()) { r.Advance(); again = true; }
			}
			routines.RemoveAll(r => r.done);
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e, string name)
		{
			if (!owner.go.live || !owner.go.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Routine r = new Routine { owner = owner, name = name, root = e };
			r.stack.Push(e);
			routines.Add(r);
			r.Advance();
			return r.handle;
		}

		internal static void StopRoutines(MonoBehaviour owner, Predicate<Routine> match)
		{
			foreach (Routine r in routines.ToArray()) if (r.owner == (object)owner && (match == null || match(r))) r.Finish();
		}

		// Awake when the object is first active, OnEnable/OnDisable as enabled-and-active changes; inactive objects lose their coroutines.
		internal static void Refresh(MonoBehaviour b)
		{
			GameObject g = b.go;
			if (g == null || !g.live || b.destroyed) return;
			if (g.activeInHierarchy && !b.awoken) { b.awoken = true; Message(b, "Awake"); }
			bool on = b.awoken && b._enabled && g.activeInHierarchy && !b.destroyed;
			if (on != b.onEnabled) { b.onEnabled = on; Message(b, on ? "OnEnable" : "OnDisable"); }
			if (!g.activeInHierarchy) StopRoutines(b, null);
		}

		internal static void Refresh(GameObject g)
		{
			if (!g.live) return;
			foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour) Refresh((MonoBehaviour)c);
			foreach (Transform t in g.transform.children.ToArray()) Refresh(t.go);
		}

		static void Kill(Object o)
		{
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			Component c = o as Component;
			if (g != null) {
				if (g.transform._parent != null) { g.transform._parent.children.Remove(g.transform); (g.transform._parent.gone ??= new HashSet<string>()).Add(g.name); }
				objects.Remove(g);
				foreach (Transform t in g.transform.children.ToArray()) Kill(t.go);
				foreach (Component x in g.components.ToArray()) Kill(x);
			} else if (c is MonoBehaviour) {
				MonoBehaviour b = (MonoBehaviour)c;
				if (b.onEnabled) { b.onEnabled = false; Message(b, "OnDisable"); }
				if (b.awoken) Message(b, "OnDestroy");
				StopRoutines(b, null);
				behaviours.Remove(b);
			}
			if (c != null && !(c is Transform)) c.go.components.Remove(c);
			o.destroyed = true;
		}

		// Unity messages are found by name whatever their access, walking base classes; one argument or none.
		internal static object Call(Component c, string name, object arg, bool hasArg, out bool found)
		{
			MethodInfo[] ms;
			Type type = c.GetType();
			if (!methods.TryGetValue((type, name), out ms)) {
				List<MethodInfo> l = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length < 2 && !m.IsGenericMethodDefinition) l.Add(m);
				methods[(type, name)] = ms = l.ToArray();
			}
			found = ms.Length > 0;
			if (!found) return null;
			// The overload taking the argument given (or none) wins.
			MethodInfo mi = ms.OrderBy(m => {
				ParameterInfo[] p = m.GetParameters();
				return (p.Length == (hasArg ? 1 : 0) ? 0 : 2) + (p.Length == 1 && arg != null && !p[0].ParameterType.IsInstanceOfType(arg) ? 1 : 0);
			}).First();
			ParameterInfo[] ps = mi.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try { return mi.Invoke(c, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogError("Failed to call " + type.Name + "." + name + ": " + e.Message); }
			return null;
		}

		internal static bool Message(Component c, string name, object arg = null, bool hasArg = false)
		{
			bool found;
			IEnumerator e = Call(c, name, arg, hasArg, out found) as IEnumerator;
			if (e != null) ((MonoBehaviour)c).StartCoroutine(e);
			return found;
		}
	}
}
