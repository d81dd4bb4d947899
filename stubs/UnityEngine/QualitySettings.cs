// Unity engine stand-in: UnityEngine.QualitySettings; there is nothing to render, so a quality level changes nothing.
namespace UnityEngine
{
	public static class QualitySettings
	{
		public static void SetQualityLevel(int index) { }
	}
}
