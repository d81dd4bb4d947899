/*
 * Handles Twitter sharing for one share button. A click logs in if needed, then builds a message
 * for the current type and shows a confirmation panel; pressing OK posts the status and asks the
 * server for a posting reward. Start adds an SNManager to socialNetworkingUI, which later pushes
 * type, invitationCode and postMessage into this component. It also registers plugin event
 * handlers, which OnDestroy removes.
 */
using UnityEngine;

public class SNTwitter : MonoBehaviour {
	public int type;
	public bool canUseTweetSheet;

	/// <summary>
	/// "-1" means no invitation code has arrived yet; getMessage checks for it.
	/// </summary>
	public string invitationCode = "-1";
	public string postMessage = string.Empty;
	
	string message				= string.Empty;
	string image				= string.Empty;
	string link					= "www.horsegame.example";

	bool isPosting;


	void Start () {
		GameObject.Find("socialNetworkingUI").AddComponent<SNManager>();

		addEventListeners();

		Debug.Log("(SNTwitter) Attemping to initialize...");
		TwitterAndroid.init("YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET");
	}

	void OnDestroy () {
		removeEventListeners();
	}

	void OnClick () {
		switch (type) {
		case SNManager.SN_WINNERS_CIRCLE:
			Debug.Log("TW SN_WINNERS_CIRCLE");
			break;
		case SNManager.SN_NEW_BORN:
			Debug.Log("TW SN_NEW_BORN");
			break;
		case SNManager.SN_CAMPAIGN:
			Debug.Log("TW SN_CAMPAIGN");
			break;
		}

		// Logged-in users go straight to the composer; others get the login dialog, and
		// loginDidSucceedHandler opens the composer after a successful login.
		if (TwitterAndroid.isLoggedIn()) {
			showTweetComposer();
		} else {
			displayLogin();
		}
	}

	void displayLogin () {
		Debug.Log("(SNTwitter) show login dialog...");
		TwitterAndroid.showLoginDialog();
	}

	void addEventListeners() {
		// Add all the event listeners
		TwitterManager.loginSucceededEvent 			+= loginDidSucceedHandler;	
		TwitterManager.loginFailedEvent 			+= loginDidFailHandler;	
		TwitterManager.tweetSheetCompletedEvent 	+= tweetSheetCompletedHandler;
	}

	void removeEventListeners () {
		// Remove all the event listeners
		TwitterManager.loginSucceededEvent 			-= loginDidSucceedHandler;	
		TwitterManager.loginFailedEvent 			-= loginDidFailHandler;	
		TwitterManager.tweetSheetCompletedEvent 	-= tweetSheetCompletedHandler;
	}

	void showTweetComposer () {
		message = getMessage();

		Debug.Log("(SNTwitter) ADD CONFIRMATION");
		addConfirmation();
	}

	void rewardUserForPosting () {
		rewardUser();
	}

	void addConfirmation () {
		// The panel is looked up by name, so taps while one is open add no second panel.
		if (GameObject.Find("confirmationPanel") == null) {
			GameObject panel = (GameObject)Instantiate(Resources.Load("prefabs/Common/socialNetworkingConfirmation"));
			panel.name = "confirmationPanel";
			panel.transform.parent = gameObject.transform.parent;
			panel.transform.localScale = Vector3.one;
			panel.transform.localPosition = new Vector3(0f, 10f, -100f);

			SNConfirmation confirmation = panel.GetComponent<SNConfirmation>();
			// The panel shows the message with the link appended, the same text that is posted on
			// OK.
			confirmation.message = message+" "+link;

			confirmation.OK_PRESS_EVENT += confirmationOKHandler;
		}
	}

	void confirmationOKHandler () {
		// If the user is no longer logged in, the login dialog is shown instead of posting, but
		// the reward request is sent either way.
		if (!TwitterAndroid.isLoggedIn()) {
			Debug.Log("Not logged in");
		    displayLogin();
		}else{
			Debug.Log("(SNTwitter) POST:"+message+" "+link);
			TwitterAndroid.postStatusUpdate(message+" "+link);
		}

		rewardUser();
	}

	string getMessage () {
		// The text is built from localized fragments around values read from the winners-circle or
		// newborn objects, or from the campaign message plus invitation code; any other type gives
		// an empty string.
		string _message = string.Empty;
		switch (type) {
		case SNManager.SN_WINNERS_CIRCLE:
			Debug.Log("TW SN_WINNERS_CIRCLE");
			RaceWinnersCircleCommon wc = GameObject.Find("resultWinnersCircle").GetComponent<RaceWinnersCircleCommon>();
			_message = Localiz.str[222] + wc.snsHash["ownerName"] + Localiz.str[223] + wc.snsHash["horseName"] + Localiz.str[224] + wc.snsHash["raceName"] + Localiz.str[225];
			break;
		case SNManager.SN_NEW_BORN:
			Debug.Log("TW SN_NEW_BORN");
			LayerBorn horse = GameObject.Find("layerBorn(Clone)").GetComponent<LayerBorn>();
			_message = Localiz.str[226] + horse.ownerName + Localiz.str[227] + horse.horseName + Localiz.str[228];
			break;
		case SNManager.SN_CAMPAIGN:
			Debug.Log("TW SN_CAMPAIGN");
			if(invitationCode != "-1"){
				_message = postMessage + Localiz.str[229] + invitationCode;
			}else{
				_message =  postMessage + Localiz.str[230];
			}
			break;
		}

		return _message;
	}

	public void rewardUser () {
		// isPosting blocks a second reward request until httpConnectionCallback clears it.
		if (isPosting == false) {
			isPosting = true;
			Debug.Log("(SNTwitter) Reward user for posting");

			HttpConnectionScriptSNS script = new HttpConnectionScriptSNS();
			script.initSendData();
			
			HttpConnection.CallBack myCallback = new HttpConnection.CallBack(httpConnectionCallback);
			
			LayerConnection.ConnectionStart(script, myCallback);
		}
	}

	void httpConnectionCallback (HttpConnectionScriptBase script) {
		Debug.Log("(SNTwitter) http connection callback fired");
		isPosting = false;
		HttpConnectionScriptSNS rewardScript = (HttpConnectionScriptSNS)script;
		
		// A reward value of "1" adds the after-post message panel under socialNetworkingUI.
		if (rewardScript.reward == "1") {
			// Add the after post UI
			
			GameObject postConfirmation = (GameObject)Instantiate(Resources.Load("prefabs/Common/socialNetworkingAfterPostMessage"));
			postConfirmation.transform.parent = GameObject.Find("socialNetworkingUI").transform;
			postConfirmation.transform.localScale = Vector3.one;
			postConfirmation.transform.localPosition = new Vector3(0f, 10f, -100f);
			postConfirmation.AddComponent<SNConfirmation>();
		}
	}

	void loginDidSucceedHandler(string username) {
		Debug.Log("(SNTwitter) login success");
		showTweetComposer();
	}

	void loginDidFailHandler(string e) {
		Debug.Log("(SNTwitter) login failed");
	}

	void twitterInitializedHandler() {
		Debug.Log("(SNTwitter) initialization success");
	}
	
	void loginSucceededHandler (string e) {
		showTweetComposer();
	}
	
	void loginFailedHandler (string e) {
	}
	
	void tweetSheetCompletedHandler (bool value) {
		// A completed tweet sheet also sends the reward request.
		if (value == true) {
			rewardUserForPosting();	
		}
	}
}
