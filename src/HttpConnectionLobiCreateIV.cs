/*
 * Sends an invite id and a client secret to the IV creation endpoint and keeps the iv and
 * encrypted external id that come back. recived is cleared when a request is prepared and set only
 * when a non-null response is parsed, so it shows whether the latest request has produced data.
 */
using UnityEngine;
using System.Collections;

public class HttpConnectionLobiCreateIV : HttpConnectionScriptBase
{
	public bool recived = false;
	public string iv = string.Empty;
	public string encryptedExternalId = string.Empty;
	
	public void initSendData(string i_inviteId, string i_clientSecret)
	{
		recived = false;
		setUrl(UtilityFunction.makeURL("game", "lobi/createIV"));
		Hashtable formHash = new Hashtable();
		formHash.Add("input", i_inviteId);
		formHash.Add("client_secret", i_clientSecret);
		setFormData(formHash);
	}
	
	public override bool reciveResultData(Hashtable reciveData)
	{
		if( reciveData != null )
		{
			recived				= true;
			iv					= ((JSONObject)reciveData["iv"]).str;
			encryptedExternalId	= ((JSONObject)reciveData["crypted"]).str;
		}
		
		return true;
	}
}
