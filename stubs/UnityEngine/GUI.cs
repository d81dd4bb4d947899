// Unity engine stand-in: UnityEngine.GUI. Immediate-mode drawing draws nothing; no button is ever pressed.
namespace UnityEngine
{
	public static class GUI
	{
		public static int depth;
		public static Color color = Color.white;

		public static bool Button(Rect position, string text) { return false; }
		public static void Label(Rect position, string text) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }
	}
}
