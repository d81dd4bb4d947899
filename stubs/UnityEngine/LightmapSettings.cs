// Unity engine stand-in: UnityEngine.LightmapSettings.
namespace UnityEngine
{
	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps = new LightmapData[0];
	}
}
