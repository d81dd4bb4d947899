// Unity engine stand-in: UnityEngine.Random.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();

		// [0, 1], both ends included
		public static float value { get { return (float)(rng.Next(0x1000001) / (double)0x1000000); } }
		// max excluded; min when max <= min
		public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : min; }
		// both ends included
		public static float Range(float min, float max) { return min + (max - min) * value; }
	}
}
