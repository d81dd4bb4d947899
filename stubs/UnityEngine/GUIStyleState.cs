// Unity engine stand-in: UnityEngine.GUIStyleState.
namespace UnityEngine
{
	public class GUIStyleState
	{
		public Texture2D background;
	}
}
