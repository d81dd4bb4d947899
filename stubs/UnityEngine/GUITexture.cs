// Unity engine stand-in: UnityEngine.GUITexture. Draws nothing.
namespace UnityEngine
{
	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Texture texture;
	}
}
