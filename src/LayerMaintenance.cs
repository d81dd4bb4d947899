/*
 * Sets the shared web view's title, its page of maintenance/top with no cookie, and removes its
 * close and back buttons. It then disables the current scene and pushes the web-view scene.
 */
using UnityEngine;

public class LayerMaintenance : MonoBehaviour {
	
	// Use this for initialization
	void Start (){
		DataManager.Instance.webView.titlName = Localiz.str[380];
		DataManager.Instance.webView.apps = "web";
		DataManager.Instance.webView.cookie = false;
		DataManager.Instance.webView.page = "maintenance/top";
		DataManager.Instance.webView.buttonClose = false;
		DataManager.Instance.webView.buttonBack = false;
		SceneManager.Instance.disable();
		SceneManager.Instance.push("sceneWebView");
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
