// Unity engine stand-in: UnityEngine.Transform, the object hierarchy with local and world placement.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal List<Transform> children = new List<Transform>();
		// The names of children destroyed here: the prefab's child is gone, so a placeholder does not make it again.
		internal HashSet<string> gone;
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;

		public Transform parent
		{
			get { return _parent; }
			set {
				if (ReferenceEquals(value, _parent)) return;
				Vector3 p = position, s = Lossy;
				Quaternion r = rotation;
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
				ls = value == null ? s : Div(s, value.Lossy);
				Engine.Refresh(go);
			}
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform Find(string name) { return Seek(name.Split('/'), 0, go.lenient); }
		public Transform FindChild(string name) { return Find(name); }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		// Follows a path of child names; on a placeholder a missing child is made as a placeholder, unless it is named as a
		// copy made at run time ("(Clone)"), which no prefab holds, or as a prefab of its own the Player registers, or as a
		// child the code destroyed.
		internal Transform Seek(string[] path, int i, bool make)
		{
			if (i == path.Length) return this;
			Transform c = children.Find(t => t.name == path[i]);
			if (c == null && make && !path[i].Contains("(Clone)") && !Resources.Registered(path[i]) && (gone == null || !gone.Contains(path[i]))) c = Resources.Placeholder(path[i], this).transform;
			return c == null ? null : c.Seek(path, i + 1, make);
		}

		Vector3 Lossy { get { return _parent == null ? ls : Vector3.Scale(_parent.Lossy, ls); } }
		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(b.x == 0f ? a.x : a.x / b.x, b.y == 0f ? a.y : a.y / b.y, b.z == 0f ? a.z : a.z / b.z); }

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }
		public Vector3 position
		{
			get { return _parent == null ? lp : _parent.position + _parent.rotation * Vector3.Scale(_parent.Lossy, lp); }
			set { lp = _parent == null ? value : Div(Quaternion.Inverse(_parent.rotation) * (value - _parent.position), _parent.Lossy); }
		}
		public Quaternion rotation
		{
			get { return _parent == null ? lr : _parent.rotation * lr; }
			set { lr = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d);
		}
		public void Rotate(float xAngle, float yAngle, float zAngle) { lr = lr * Quaternion.Euler(xAngle, yAngle, zAngle); }
		public void Translate(Vector3 translation) { position = position + rotation * translation; }
	}
}
