// Unity engine stand-in: UnityEngine.Texture.
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}
}
