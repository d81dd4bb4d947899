// Unity engine stand-in: UnityEngine.RaycastHit.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider;
	}
}
