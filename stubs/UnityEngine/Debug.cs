// Unity engine stand-in: UnityEngine.Debug, log calls written to standard output; drawing calls draw nothing.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		// The exception and the line that threw it; the rest of the stack is left out.
		public static void LogException(Exception exception) { Console.WriteLine(exception.GetType().FullName + ": " + exception.Message + " " + (exception.StackTrace ?? "").Split('\n')[0].Trim()); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
