// Unity engine stand-in: UnityEngine.Event. There is no GUI event loop: the current event is never a key.
namespace UnityEngine
{
	public class Event
	{
		public bool isKey;

		public static Event current { get { return new Event(); } }
		public static Event KeyboardEvent(string key) { return new Event { isKey = true }; }
	}
}
