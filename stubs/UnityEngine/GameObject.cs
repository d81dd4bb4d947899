// Unity engine stand-in: UnityEngine.GameObject (components, activity, Find, SendMessage, Unity 4 shortcut properties).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool live, lenient, _active = true;
		Transform _transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, Type.EmptyTypes) { }
		/// <summary>
		/// An object made while Engine.building is nonzero is not live. It stays out of the scene
		/// as a lenient placeholder, whereas Unity's constructor always puts the object in the
		/// scene.
		/// </summary>
		public GameObject(string name, params Type[] components) : this(Engine.building == 0, name)
		{
			foreach (Type t in components) AddComponent(t);
		}
		// live: in the scene (gets messages, found by Find); otherwise an asset, a lenient placeholder.
		internal GameObject(bool live, string name)
		{
			this.name = name;
			this.live = live;
			lenient = !live;
			_transform = new Transform();
			_transform.go = this;
			components.Add(_transform);
			if (live) Engine.objects.Add(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy { get { return _active && (_transform._parent == null || _transform._parent.go.activeInHierarchy); } }
		/// <summary>
		/// Any string is accepted as a tag. Unity throws for a tag that the project does not
		/// define.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public void SetActive(bool value)
		{
			if (_active == value) return;
			_active = value;
			Engine.Refresh(this);
		}

		public static GameObject Find(string name)
		{
			string[] p = name.TrimStart('/').Split('/');
			foreach (GameObject g in Engine.objects.ToArray())
				if (g.name == p[0] && g.activeInHierarchy) {
					Transform t = g._transform.Seek(p, 1, g.lenient);
					if (t != null && t.go.activeInHierarchy) return t.go;
				}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.objects.Find(g => g.tag == tag && g.activeInHierarchy);
		}

		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			components.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && live) Engine.behaviours.Add(b);
			if (lenient) Resources.Fill(c);
			if (b != null) Engine.Refresh(b);
			return c;
		}
		public Component AddComponent(string className) { return AddComponent(Resources.FindType(className, false)); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			Component c = components.Find(type.IsInstanceOfType);
			// On a lenient placeholder, a missing concrete component is created and returned, so
			// the shortcut properties at the end never give null there. Unity returns null for a
			// missing component.
			if (c == null && lenient && !type.IsAbstract && type.IsSubclassOf(typeof(Component))) c = AddComponent(type);
			return c;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<T> list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}
		void Collect<T>(List<T> list, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in components) if (c is T) list.Add((T)(object)c);
			foreach (Transform t in _transform.children) t.go.Collect(list, includeInactive);
		}

		public void SendMessage(string methodName) { Send(methodName, null, false, false); }
		public void SendMessage(string methodName, object value) { Send(methodName, value, true, false); }
		public void SendMessage(string methodName, SendMessageOptions options) { Send(methodName, null, false, false, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Send(methodName, value, true, false, options); }
		public void BroadcastMessage(string methodName) { Send(methodName, null, false, true); }
		public void BroadcastMessage(string methodName, object value) { Send(methodName, value, true, true); }

		bool Send(string name, object value, bool hasArg, bool down, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool found = false;
			if (live && activeInHierarchy) {
				foreach (Component c in components.ToArray())
					if (c is MonoBehaviour && !c.destroyed) found |= Engine.Message(c, name, value, hasArg);
				if (down) foreach (Transform t in _transform.children.ToArray()) found |= t.go.Send(name, value, hasArg, true, SendMessageOptions.DontRequireReceiver);
			}
			if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
			return found;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
	}
}
