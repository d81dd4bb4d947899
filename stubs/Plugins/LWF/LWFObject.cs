// Stands in for LWF's LWFObject (Flash animation renderer): keeps what it is given to load and where it is moved, draws nothing.
using System;
using UnityEngine;

namespace LWF {
	public class LWFObject : MonoBehaviour {
		public Func<string, byte[]> dataLoader;
		public Func<string, Texture2D> textureLoader;
		public string lwfName;
		public string texturePrefix;
		public byte[] data;
		public Vector2 position;

		public void SetLoader(Func<string, byte[]> lwfDataLoader, Func<string, Texture2D> lwfTextureLoader) {
			dataLoader = lwfDataLoader;
			textureLoader = lwfTextureLoader;
		}

		public void Load(string path, string texturePrefix) {
			lwfName = path;
			this.texturePrefix = texturePrefix;
			data = dataLoader != null ? dataLoader(path) : null;
		}

		public void Move(float x, float y) {
			position = new Vector2(x, y);
		}
	}
}
