// Unity engine stand-in: UnityEngine.Camera. Keeps its settings; renders nothing.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, orthographicSize = 5f;

		// the first enabled, active camera tagged "MainCamera"
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.objects)
					if (g.tag == "MainCamera" && g.activeInHierarchy)
						foreach (Component c in g.components)
							if (c is Camera && ((Camera)c).enabled) return (Camera)c;
				return null;
			}
		}

		/// <summary>
		/// Always casts a perspective ray. This stub has no orthographic switch, while Unity casts
		/// parallel rays from an orthographic camera.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float a = (float)Screen.width / Screen.height, sx = position.x / Screen.width * 2f - 1f, sy = position.y / Screen.height * 2f - 1f;
			Quaternion r = transform.rotation;
			float h = (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			Vector3 d = r * new Vector3(sx * h * a, sy * h, 1f);
			return new Ray(transform.position + d * nearClipPlane, d);
		}
	}
}
