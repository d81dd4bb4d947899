// Unity engine stand-in: UnityEngine.AudioClip. Holds no sound.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get { return 0f; } }
	}
}
