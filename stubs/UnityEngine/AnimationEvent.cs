// Unity engine stand-in: UnityEngine.AnimationEvent.
namespace UnityEngine
{
	public class AnimationEvent
	{
		public string functionName;
		public SendMessageOptions messageOptions;
	}
}
