// Unity engine stand-in: UnityEngine.Event. The current event is the frame's key press (Input.PressKey), if any, else the frame's repaint.
using System;

namespace UnityEngine
{
	public class Event
	{
		public bool isKey;
		public KeyCode keyCode;
		public EventType type;

		public static Event current { get { KeyCode k = Input.Pressed(); return new Event { isKey = k != KeyCode.None, keyCode = k, type = k != KeyCode.None ? EventType.KeyDown : EventType.Repaint }; } }
		public static Event KeyboardEvent(string key) { return new Event { isKey = true, keyCode = (KeyCode)Enum.Parse(typeof(KeyCode), key, true), type = EventType.KeyDown }; }

		public override bool Equals(object obj) { Event e = obj as Event; return e != null && e.isKey == isKey && e.keyCode == keyCode; }
		public override int GetHashCode() { return (int)keyCode; }
	}

	public enum EventType { KeyDown = 4, Repaint = 7 }
}
