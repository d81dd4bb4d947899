// Unity engine stand-in: the UnityEngine.SceneManagement namespace (src imports it and uses nothing from it).
namespace UnityEngine.SceneManagement
{
	internal static class SceneManagementNamespace { }
}
