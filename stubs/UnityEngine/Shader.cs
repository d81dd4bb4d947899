// Unity engine stand-in: UnityEngine.Shader.
namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}
}
