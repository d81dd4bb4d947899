/*
 * Fetches login information, sending only a dummy field, and stores the returned title and url
 * strings, both empty until a response is parsed.
 */
using UnityEngine;
using System.Collections;

public class HttpConnectionFarmGetLoginInfoUrl : HttpConnectionScriptBase
{
	public string title = string.Empty;
	public string url   = string.Empty;
	
	public bool initSendData()
	{
		setUrl(UtilityFunction.makeURL("game","farm/getLoginInfo"));
		Hashtable formHash = new Hashtable();
		formHash.Add("dummy",1);
		setFormData(formHash);
		return true;
	}
	
	public override bool reciveResultData(Hashtable reciveData)
	{
		title = ((JSONObject)reciveData["title"]).str;
		url   = ((JSONObject)reciveData["url"]).str;
		
		return true;
	}
}
