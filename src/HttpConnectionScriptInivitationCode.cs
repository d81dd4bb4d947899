/*
 * Fetches an invitation code and a post message without sending form data, and stores both
 * URL-unescaped, so "a%20b" becomes "a b".
 */
using System.Collections;

public class HttpConnectionScriptInivitationCode : HttpConnectionScriptBase
{
	/// <summary>
	/// Null until reciveResultData runs.
	/// </summary>
	public string invitationCode;
	public string postMessage;
	
	public HttpConnectionScriptInivitationCode()
	{
	}
	
	public bool initSendData()
	{
		setUrl( UtilityFunction.makeURL("game", "socialnetwork/inivitationcode"));
		return true;            // 成功
	}
	
	public override bool reciveResultData(Hashtable jsonObj)
	{
		this.invitationCode = UnityEngine.WWW.UnEscapeURL( ((JSONObject)jsonObj["invitation_code"]).str );
		this.postMessage = UnityEngine.WWW.UnEscapeURL( ((JSONObject)jsonObj["post_message"]).str );
    	return true;
	}
}
