using UnityEngine;

/// <summary>
/// The game's start, on the first scene's "Managers" object: readies the device's connection data
/// and shows the title.
/// </summary>
public class GameMain : MonoBehaviour
{
	private void Start()
	{
		ConnectionData.getInstance().init();
		SceneManager.Instance.push(Define.SCENE_NAME_TITLE);
	}
}
