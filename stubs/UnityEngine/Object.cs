// Unity engine stand-in: UnityEngine.Object, the base of every engine object (name, Destroy, Instantiate, Unity's null rules).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name = "";

		public virtual string name { get { return _name; } set { _name = value; } }

		public static void Destroy(Object obj)
		{
			GameObject g = obj is Component ? ((Component)obj).go : obj as GameObject;
			// A Transform is skipped silently here, while Unity refuses to destroy it and logs an
			// error.
			if (obj && !(obj is Transform) && (g == null || g.live)) Engine.doomed.Add(obj);
		}
		public static void DestroyObject(Object obj) { Destroy(obj); }
		/// <summary>
		/// Does nothing in this stub, while Unity keeps the object alive when another scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) { }

		public static Object FindObjectOfType(Type type) { Object[] all = FindObjectsOfType(type); return all.Length > 0 ? all[0] : null; }
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> all = new List<Object>();
			foreach (GameObject g in Engine.objects)
				if (g.activeInHierarchy) {
					if (type.IsInstanceOfType(g)) all.Add(g);
					all.AddRange(g.components.FindAll(type.IsInstanceOfType));
				}
			return all.ToArray();
		}

		public static Object Instantiate(Object original)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			Component c = original as Component;
			GameObject src = c != null ? c.go : original as GameObject;
			if (src == null) { Object o = (Object)original.MemberwiseClone(); o.name = original.name + "(Clone)"; return o; }
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = Copy(src, null, map);
			root.name = src.name + "(Clone)";
			root.transform.lp = src.transform.position;
			root.transform.lr = src.transform.rotation;
			// A field Unity does not serialize (private, no [SerializeField]) that holds a plain object gets the copy's own, as its
			// initializer makes it; it is not shared with the original.
			foreach (Object o in map.Values)
				if (o is Component && !(o is Transform)) {
					object fresh = null;
					for (Type t = o.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
							object v = f.GetValue(o);
							// Private unserialized fields holding a value type, string, list,
							// array or delegate keep the original's value here, while Unity gives
							// the copy each unserialized field's initializer value.
							if (v != null && !f.IsPublic && !f.IsDefined(typeof(SerializeField)) && !v.GetType().IsValueType && !(v is Object || v is string || v is IList || v is Delegate))
								v = f.GetValue(fresh ?? (fresh = Activator.CreateInstance(o.GetType(), true)));
							f.SetValue(o, Repoint(v, map));
						}
				}
			Engine.Refresh(root);
			return c != null ? map[c] : root;
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(Engine.building == 0, src.name);
			g.tag = src.tag; g.layer = src.layer; g._active = src._active; g.lenient |= src.lenient;
			Transform t = g.transform, s = src.transform;
			t.lp = s.lp; t.lr = s.lr; t.ls = s.ls;
			if (parent != null) { t._parent = parent; parent.children.Add(t); }
			map[src] = g; map[s] = t;
			foreach (Component c in src.components)
				if (c != s) {
					Component n = (Component)c.MemberwiseClone();
					n.go = g;
					g.components.Add(n);
					MonoBehaviour b = n as MonoBehaviour;
					if (b != null) { b.awoken = b.started = b.onEnabled = false; if (g.live) Engine.behaviours.Add(b); }
					map[c] = n;
				}
			foreach (Transform ch in s.children) Copy(ch.go, t, map);
			return g;
		}

		static object Repoint(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object, n;
			if (o != null) return map.TryGetValue(o, out n) ? n : v;
			if (v is Array && ((Array)v).Rank > 1) return ((Array)v).Clone();
			if (v is Array || v is ArrayList || v != null && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>)) {
				IList l = v is Array ? (IList)((Array)v).Clone() : (IList)Activator.CreateInstance(v.GetType(), v);
				for (int i = 0; i < l.Count; i++) if (l[i] is Object) l[i] = Repoint(l[i], map);
				return l;
			}
			return v;
		}

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b) { bool x = Alive(a), y = Alive(b); return x && y ? ReferenceEquals(a, b) : x == y; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && !Alive(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
	}
}
