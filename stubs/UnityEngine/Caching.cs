// Unity engine stand-in: UnityEngine.Caching. Nothing is cached.
namespace UnityEngine
{
	public static class Caching
	{
		public static long spaceFree { get { return maximumAvailableDiskSpace; } }
		public static long maximumAvailableDiskSpace { get { return 4L << 30; } }
		public static bool CleanCache() { return true; }
	}
}
