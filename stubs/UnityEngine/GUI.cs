// Unity engine stand-in: UnityEngine.GUI. Immediate-mode drawing draws nothing; it keeps what the last frame's OnGUI drew
// (GUI.shown, not Unity's, for the Player's look), and a button answers true once, in the next frame, for the text that
// GUI.Press (not Unity's: the Player's tap) names.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public static int depth;
		public static Color color = Color.white;
		public static List<string> shown { get; private set; } = new List<string>();
		static List<string> drawing = new List<string>();
		static string pressed;

		public static void Press(string text) { pressed = text; }
		internal static void EndFrame() { shown = drawing; drawing = new List<string>(); pressed = null; }

		public static bool Button(Rect position, string text)
		{
			drawing.Add("[" + text + "]");
			if (text != pressed) return false;
			pressed = null;
			return true;
		}
		public static void Label(Rect position, string text) { drawing.Add(text); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }
	}
}
