/*
 * Fades a web view in from transparent to opaque with alpha steps that grow each frame, then calls
 * the optional callback once; Update does nothing until init has run.
 */
using UnityEngine;
using System;

public class webViewFeedInEffect : MonoBehaviour {

	bool executeFlag = false;

	float move = 0;
	float acceleration = 0.05f/2;
	float alpha = 0;
	float maxAlpha = 1f;

	webView mainWebView;
	WebViewObject WebViewObj;

	private System.Action<string> notificationcallback = null;

	// Use this for initialization
	public void init (webView webview, System.Action<string> cb = null)
	{
		mainWebView = webview;
		WebViewObj = mainWebView.myWebview;
		notificationcallback = cb;

		alpha = 0;
		executeFlag = true;

		
		if (WebViewObj) {
			WebViewObj.SetAlpha (alpha);
		}
	}

	void OnDestroy ()
	{
		mainWebView = null;
		WebViewObj = null;
		notificationcallback = null;
	}

	public void sendCallback ()
	{
		if (notificationcallback != null) {
			notificationcallback ("hoge");
		}
	}

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		if (executeFlag == false) {
			return;
		}

		// Alpha rises by move, and move grows by 0.025 each frame, so alpha goes 0, 0.025, 0.075,
		// 0.15 and so on, passing 1 on the tenth frame, where it is clamped.
		alpha += move;

		if (maxAlpha < alpha) {
			alpha = maxAlpha;
			if(executeFlag){
				this.sendCallback();
				// Clearing the flag stops Update, so the callback fires once per init.
				executeFlag = false;
			}
		} else {
			move += acceleration;
		}



		if (WebViewObj) {
			WebViewObj.SetAlpha (alpha);
		}

	}


}
