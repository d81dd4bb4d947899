// Unity engine stand-in: UnityEngine.ScaleMode.
namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
}
