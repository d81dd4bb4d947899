// Unity engine stand-in: UnityEngine.Resources. Files under Resources.Root are text assets; paths the Player registers give
// what it builds; any other path gives a blank placeholder (see DESIGN.md: textures, sounds, else a placeholder GameObject).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Resources
	{
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");
		static Dictionary<string, Func<Object>> made = new Dictionary<string, Func<Object>>(StringComparer.OrdinalIgnoreCase);
		internal static Dictionary<string, Object> cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static Dictionary<string, string> files;
		static Dictionary<string, Type> types;
		static string filesRoot;
		static int assemblies, depth;

		// Not Unity's: binds a path to an asset the Player builds; objects made while it runs are placeholder assets.
		public static void Register(string path, Func<Object> make) { made[path] = make; cache.Remove(path); }

		// Whether the Player registers a prefab of this name (the game instantiates those itself).
		internal static bool Registered(string name)
		{
			foreach (string path in made.Keys) if (path.EndsWith("/" + name, StringComparison.Ordinal)) return true;
			return false;
		}

		public static Object Load(string path)
		{
			Object o;
			if (cache.TryGetValue(path, out o) && o) return o;
			Func<Object> make;
			string name = path.Substring(path.LastIndexOf('/') + 1), file = FileFor(path), low = path.ToLowerInvariant();
			if (made.TryGetValue(path, out make)) {
				Engine.building++;
				try { o = make(); } finally { Engine.building--; }
			} else if (file != null) o = new TextAsset(File.ReadAllBytes(file)) { name = name };
			else if (low.StartsWith("prefabs/") || low.EndsWith("prefab")) o = Placeholder(name, null);
			else if (low.Contains("textures/")) o = new Texture2D(2, 2) { name = name };
			else if (low.Contains("sounds")) o = new AudioClip { name = name };
			else if (low.Contains("animations/")) o = new AnimationClip { name = name };
			else o = Placeholder(name, null);
			return cache[path] = o;
		}

		public static void UnloadUnusedAssets() { }

		static string FileFor(string path)
		{
			if (files == null || filesRoot != Root) {
				files = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				filesRoot = Root;
				if (Directory.Exists(Root))
					foreach (string f in Directory.GetFiles(Root, "*", SearchOption.AllDirectories))
						files[Path.ChangeExtension(Path.GetRelativePath(Root, f), null).Replace('\\', '/')] = f;
			}
			string r;
			return files.TryGetValue(path, out r) ? r : null;
		}

		// A placeholder GameObject named name, carrying the MonoBehaviour of that name if there is one; a child of parent if given.
		internal static GameObject Placeholder(string name, Transform parent)
		{
			GameObject g = new GameObject(parent != null && parent.go.live, name);
			g.lenient = true;
			if (parent != null) { g.transform._parent = parent; parent.children.Add(g.transform); }
			Type t = FindType(name, true);
			if (t != null) g.AddComponent(t);
			return g;
		}

		// On a placeholder, null public or [SerializeField] fields holding a GameObject or Component get a placeholder child
		// named after the field (arrays of them: empty), as the unwritten prefab would have held them; a Component field
		// whose type the object itself carries gets that one.
		internal static void Fill(Component c)
		{
			if (depth > 3) return;
			depth++;
			try {
				for (Type t = c.GetType(); t.Assembly != typeof(Object).Assembly; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Type ft = f.FieldType, et = ft.IsArray ? ft.GetElementType() : ft;
						if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(c) != null || !(et == typeof(GameObject) || et.IsSubclassOf(typeof(Component)))) continue;
						if (ft.IsArray) f.SetValue(c, Array.CreateInstance(et, 0));
						else if (ft == typeof(GameObject)) f.SetValue(c, c.transform.Find(f.Name).gameObject);
						else if (!ft.IsAbstract) f.SetValue(c, c.go.components.Find(ft.IsInstanceOfType) ?? c.transform.Find(f.Name).GetComponent(ft));
					}
			} finally { depth--; }
		}

		// A Component class of the loaded assemblies that use the engine, by name ignoring case.
		internal static Type FindType(string name, bool monoBehaviour)
		{
			Assembly[] all = AppDomain.CurrentDomain.GetAssemblies();
			if (types == null || all.Length != assemblies) {
				assemblies = all.Length;
				types = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
				foreach (Assembly a in all)
					if (a == typeof(Object).Assembly || Array.Exists(a.GetReferencedAssemblies(), n => n.Name == "UnityEngine"))
						foreach (Type t in a.GetTypes())
							if (t.IsSubclassOf(typeof(Component)) && !t.IsAbstract && !t.IsNested && !t.ContainsGenericParameters && !types.ContainsKey(t.Name)) types[t.Name] = t;
			}
			Type r;
			return types.TryGetValue(name, out r) && (!monoBehaviour || r.IsSubclassOf(typeof(MonoBehaviour))) ? r : null;
		}
	}
}
