// Unity engine stand-in: UnityEngine.AnimationClip. No curves: a clip is its name, length and events.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length;
		List<AnimationEvent> list = new List<AnimationEvent>();

		public void AddEvent(AnimationEvent evt) { list.Add(evt); }
	}
}
