// Unity engine stand-in: UnityEngine.AssetBundle, a placeholder bundle: its assets are blank placeholders of the asked kind.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		Object main;

		// A bundle whose name mentions "tex" holds a texture; any other holds a GameObject named after it.
		public Object mainAsset { get { return main ?? (main = name.ToLowerInvariant().Contains("tex") ? new Texture2D(2, 2) { name = name } : Resources.Placeholder(name, null)); } }

		public Object Load(string name, Type type)
		{
			Object o;
			if (loaded.TryGetValue(name + type, out o)) return o;
			if (type == typeof(GameObject)) o = Resources.Placeholder(name, null);
			else if (typeof(Texture).IsAssignableFrom(type)) o = new Texture2D(2, 2) { name = name };
			else if (type == typeof(AudioClip)) o = new AudioClip { name = name };
			return loaded[name + type] = o;
		}

		public void Unload(bool unloadAllLoadedObjects) { }
	}
}
