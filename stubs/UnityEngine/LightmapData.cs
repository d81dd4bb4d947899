// Unity engine stand-in: UnityEngine.LightmapData.
namespace UnityEngine
{
	public class LightmapData
	{
		public Texture2D lightmapFar;
		public Texture2D lightmapNear;
	}
}
