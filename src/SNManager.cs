/*
 * Sets up the social sharing panel. Awake finds the Facebook and Twitter button children and
 * requests an invitation code from the server. When the reply arrives, the code and post message
 * go to the SNFaceBook and SNTwitter components on those buttons. The type property forwards the
 * sharing context to both buttons in the same way.
 */
using UnityEngine;

public class SNManager : MonoBehaviour {
	public const int SN_CAMPAIGN 					= 0;
	public const int SN_WINNERS_CIRCLE 				= 1;
	public const int SN_NEW_BORN					= 2;	
	
	public int _type;

	public GameObject buttonFacebook;
	public GameObject buttonTwitter;

	public string invitationCode = "-1";
	public string postMessage = string.Empty;


	void Awake () {
		buttonFacebook 	= transform.FindChild("buttonFaceBook").gameObject;
		buttonTwitter 	= transform.FindChild("buttonTwitter").gameObject;

		getInvitationCode();
	}

	void OnDestroy () {
		Destroy(buttonFacebook);
		Destroy(buttonTwitter);
	}

	/// <summary>
	/// Only the campaign type removes the object named socialNetworkingCampaign.
	/// </summary>
	public void selfDestruct () {
		if (type == SN_CAMPAIGN) {
			Destroy(GameObject.Find("socialNetworkingCampaign"));				
		}
	}

	public int type {
		set {
			_type = value;
			// Before Awake has found the buttons, setting type only stores the value and logs a
			// warning.
			if (buttonFacebook != null && buttonTwitter != null) {
				buttonFacebook.GetComponent<SNFaceBook>().type = _type;
				buttonTwitter.GetComponent<SNTwitter>().type = _type;
			} else {
				Debug.LogWarning("(SNManger : Social network UI buttons were null)");
			}
		}
		get {
			return _type;
		}
	}

	public void getInvitationCode () {
		HttpConnectionScriptInivitationCode script = new HttpConnectionScriptInivitationCode();
		script.initSendData();

		HttpConnection.CallBack myCallback = new HttpConnection.CallBack(recievedInvitationCode);

		LayerConnection.ConnectionStart(script, myCallback);
	}

	void recievedInvitationCode (HttpConnectionScriptBase script) {
		HttpConnectionScriptInivitationCode invitation = (HttpConnectionScriptInivitationCode)script;

		invitationCode = invitation.invitationCode;
		postMessage = invitation.postMessage;
		
		buttonFacebook.GetComponent<SNFaceBook>().invitationCode = invitationCode;
		buttonTwitter.GetComponent<SNTwitter>().invitationCode = invitationCode;

		// An empty server message is replaced by a localized default before it is passed to both
		// buttons.
		if (postMessage.Length <= 0) {
			postMessage = Localiz.str[727];
		}

		buttonFacebook.GetComponent<SNFaceBook>().postMessage = postMessage;
		buttonTwitter.GetComponent<SNTwitter>().postMessage = postMessage;

		Debug.Log("(SNManager) recievedInvitationCode fired =>" + invitationCode);
	}
}
