using UnityEngine;

/// <summary>
/// Front of the device plugin: the device's UIID, made once and kept in the preferences until it
/// is deleted.
/// </summary>
public class PluginManager : MonoBehaviour
{
	private static PluginManager _Instance;

	/// <summary>
	/// Creates a host object on first use, under "Managers" if that object exists.
	/// </summary>
	public static PluginManager Instance {
		get {
			if (_Instance == null) {
				GameObject container = new GameObject();
				container.name = "singleton PluginManager";
				_Instance = container.AddComponent<PluginManager>();
				GameObject o = GameObject.Find("Managers");
				if (o != null) {
					container.transform.parent = o.transform;
				}
				DontDestroyOnLoad(container);
			}
			return _Instance;
		}
	}

	public string getUIID()
	{
		string uiid = PreviewLabs.PlayerPrefs.GetString("UIID", string.Empty);
		if (uiid == string.Empty) {
			uiid = System.Guid.NewGuid().ToString();
			PreviewLabs.PlayerPrefs.SetString("UIID", uiid);
			PreviewLabs.PlayerPrefs.Flush();
		}
		return uiid;
	}

	/// <summary>
	/// The next getUIID makes a new one, so the device counts as a new player.
	/// </summary>
	public void deleteUIID()
	{
		PreviewLabs.PlayerPrefs.SetString("UIID", string.Empty);
		PreviewLabs.PlayerPrefs.Flush();
	}
}
