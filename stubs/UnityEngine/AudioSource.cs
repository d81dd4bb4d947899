// Unity engine stand-in: UnityEngine.AudioSource. Keeps the play state; plays no sound.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float pitch = 1f, volume = 1f;
		bool on;

		public bool isPlaying { get { return on; } }
		public void Play() { on = true; }
		public void PlayDelayed(float delay) { on = true; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public void Stop() { on = false; }
	}
}
