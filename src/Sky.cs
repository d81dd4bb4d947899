using UnityEngine;

/// <summary>
/// Builds the scene's sky: the "Sky" object (scenes scale, move and destroy it by that name) holds
/// the sky model of one weather, loaded from prefabs/sky/; night skies use the night model.
/// </summary>
public class Sky : MonoBehaviour
{
	public enum WeatherType { CLEAR, OVERCAST, RAIN, NIGHT }

	public GameObject sky;

	private void Awake()
	{
		sky = new GameObject("Sky");
	}

	public void setupWeather(int weather, bool night)
	{
		foreach (Transform child in sky.transform) {
			Destroy(child.gameObject);
		}
		WeatherType type = night ? WeatherType.NIGHT : (WeatherType)weather;
		GameObject model = (GameObject)Instantiate(Resources.Load("prefabs/sky/" + type.ToString().ToLower()));
		model.transform.parent = sky.transform;
		model.transform.localPosition = Vector3.zero;
	}
}
