// Unity engine stand-in: UnityEngine.Physics. There is no physics world: a ray hits nothing.
namespace UnityEngine
{
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit) { hit = new RaycastHit(); return false; }
	}
}
