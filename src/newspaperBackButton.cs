using UnityEngine;

public class newspaperBackButton : MonoBehaviour {

	public GameObject layerGo;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void pushButtonBack()
	{
		// Phase 0 is sent to LayerRaceInformation as JSON text, in the same format the pushButton
		// handler reads.
		string tempJson = "{\"phase\":" + 0 + "}";
		layerGo.GetComponent<LayerRaceInformation>().pushButton(tempJson);
		SoundManager.playSe(SoundManager.SE.CLOSE, 1.0f);

		// The web view is removed before the scene pop, and the layer below is re-enabled after
		// it.
		Destroy(GameObject.Find("WebViewObject"));
		SceneManager.Instance.pop();
		SceneManager.Instance.enable();
	}
}
