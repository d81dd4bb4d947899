// Unity engine stand-in: UnityEngine.SkinnedMeshRenderer.
namespace UnityEngine
{
	public class SkinnedMeshRenderer : Renderer
	{
	}
}
