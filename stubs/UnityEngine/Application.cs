// Unity engine stand-in: UnityEngine.Application on an Android device; Quit sets Engine.QuitRequested for the Player.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static string persistentDataPath = Path.Combine(AppContext.BaseDirectory, "persistent");
		public static int targetFrameRate = -1;
		// The last URL OpenURL was given (not Unity's; the Player and tests read it).
		public static string openedURL;

		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static bool genuine { get { return true; } }
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		// The scene the Player built: the game's, or a debug tool's that its command line names.
		public static string loadedLevelName = "SceneMain";

		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); openedURL = url; }
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, PS3 = 9, XBOX360 = 10, Android = 11 }
}
