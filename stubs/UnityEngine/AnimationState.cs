// Unity engine stand-in: UnityEngine.AnimationState. Time runs with Time.time while the state plays.
namespace UnityEngine
{
	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public WrapMode wrapMode;
		bool on;
		float t0, mark, spd = 1f;

		public float length { get { return clip == null ? 0f : clip.length; } }
		public bool enabled { get { return on; } set { t0 = time; mark = Time.time; on = value; } }
		public float speed { get { return spd; } set { t0 = time; mark = Time.time; spd = value; } }
		public float time { get { return on ? t0 + (Time.time - mark) * spd : t0; } set { t0 = value; mark = Time.time; } }

		// a clip that does not loop stops at its end
		internal bool playing { get { return on && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever || time < length); } }
	}
}
