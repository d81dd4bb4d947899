// Unity engine stand-in: UnityEngine.ParticleSystem. Emits nothing.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
	}
}
