// Unity engine stand-in: UnityEngine.Animation. Keeps the clips and states the scripts set; moves nothing.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour, IEnumerable
	{
		public bool playAutomatically = true;
		List<AnimationState> states = new List<AnimationState>();
		WrapMode mode;

		public WrapMode wrapMode { get { return mode; } set { mode = value; foreach (AnimationState s in states) s.wrapMode = value; } }
		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

		public void AddClip(AnimationClip clip, string newName)
		{
			RemoveClip(newName);
			states.Add(new AnimationState { name = newName, clip = clip, wrapMode = mode });
		}
		public void RemoveClip(string clipName) { states.RemoveAll(s => s.name == clipName); }

		public bool Play(string animation)
		{
			AnimationState st = this[animation];
			if (st == null) return false;
			foreach (AnimationState s in states) if (s != st) Stop(s);
			if (st.enabled && !st.playing) st.time = 0f;
			st.enabled = true;
			return true;
		}
		// no blending: the fade ends at once
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void Stop() { foreach (AnimationState s in states) Stop(s); }
		void Stop(AnimationState s) { s.enabled = false; s.time = 0f; }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.playing; }
		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
	}
}
