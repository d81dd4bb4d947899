// Unity engine stand-in: UnityEngine.Screen. A 960x640 phone screen held sideways.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}
}
