// Unity engine stand-in: UnityEngine.Input. No touch or mouse; Input.PressKey (not Unity's) holds a key down for the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static HashSet<KeyCode> next = new HashSet<KeyCode>(), now = new HashSet<KeyCode>();

		public static void PressKey(KeyCode key) { next.Add(key); }
		internal static void BeginFrame() { now = next; next = new HashSet<KeyCode>(); }
		internal static void EndFrame() { now.Clear(); }
		internal static void Reset() { next.Clear(); now.Clear(); }
		internal static KeyCode Pressed() { foreach (KeyCode k in now) return k; return KeyCode.None; }

		public static bool GetKey(KeyCode key) { return now.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return now.Contains(key); }
		/// <summary>
		/// GetKeyUp is true in every frame the key is held here, while Unity gives true only in the
		/// frame the key is released.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) { return now.Contains(key); }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { return new Touch(); }
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public enum KeyCode { None = 0, Escape = 27, Space = 32, Menu = 319 }
}
