/*
 * Posts a dummy field to the secretary review endpoint and stores the returned url string, which
 * stays empty until a response is parsed.
 */
using UnityEngine;
using System.Collections;

public class HttpConnectionFarmSecretaryReview : HttpConnectionScriptBase
{
	public string url = string.Empty;
	public bool initSendData()
	{
		setUrl(UtilityFunction.makeURL("game", "farm/receiveSecretaryReview"));
		Hashtable formHash = new Hashtable();
		formHash.Add("dummy","0");
		setFormData(formHash);
		return true;
	}
	
	public override bool reciveResultData(Hashtable reciveData)
	{
		url = ((JSONObject)reciveData["url"]).str;
		return true;
	}
}
