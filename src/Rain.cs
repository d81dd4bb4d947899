using UnityEngine;

/// <summary>
/// Rain falling in front of the camera it is added to, for races run in the rain (weather 2).
/// </summary>
public class Rain : MonoBehaviour
{
	private GameObject rain;

	private void Start()
	{
		rain = (GameObject)Instantiate(Resources.Load("prefabs/effects/rain/rain"));
		rain.name = "rain";
		rain.transform.parent = transform;
		rain.transform.localPosition = Vector3.zero;
	}

	private void OnDestroy()
	{
		if (rain != null) {
			Destroy(rain);
		}
	}
}
