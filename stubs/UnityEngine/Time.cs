// Unity engine stand-in: UnityEngine.Time; game time advances a fixed 1/30 s a frame (Engine.RunFrame).
using System.Diagnostics;

namespace UnityEngine
{
	public static class Time
	{
		internal static int frames;
		static Stopwatch clock = Stopwatch.StartNew();

		public static float deltaTime { get { return 1f / 30f; } }
		public static float time { get { return frames / 30f; } }
		public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
	}
}
