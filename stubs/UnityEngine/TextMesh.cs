// Unity engine stand-in: UnityEngine.TextMesh.
namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text;
	}
}
