// Unity engine stand-in: UnityEngine.GUIStyle.
namespace UnityEngine
{
	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
	}
}
