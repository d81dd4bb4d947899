// Unity engine stand-in: UnityEngine.Material. Keeps the properties the scripts set.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material(Shader shader) { this.shader = shader; }

		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
	}
}
