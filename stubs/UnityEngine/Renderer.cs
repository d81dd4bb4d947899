// Unity engine stand-in: UnityEngine.Renderer. Keeps its materials; draws nothing.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] mats;

		// A placeholder's renderer stands for an unwritten model: four materials, the most any script indexes.
		public Material[] materials
		{
			get
			{
				if (mats == null) {
					mats = new Material[gameObject.lenient ? 4 : 0];
					for (int i = 0; i < mats.Length; i++) mats[i] = new Material(Shader.Find("Diffuse"));
				}
				return mats;
			}
		}
		public Material material { get { return materials.Length > 0 ? materials[0] : null; } }
	}
}
