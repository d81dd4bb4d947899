// Unity engine stand-in: UnityEngine.Texture2D. Holds no pixels.
namespace UnityEngine
{
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		public void SetPixel(int x, int y, Color color) { }
		public void Apply() { }
	}
}
