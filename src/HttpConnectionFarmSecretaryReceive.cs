/*
 * Posts a dummy field to the secretary reward endpoint to receive the reward; no data from the
 * response is kept.
 */
using UnityEngine;
using System.Collections;

public class HttpConnectionFarmSecretaryReceive : HttpConnectionScriptBase
{
	public bool initSendData()
	{
		setUrl(UtilityFunction.makeURL("game", "farm/receivesecretaryreward"));
		Hashtable formHash = new Hashtable();
		formHash.Add("dummy","0");
		setFormData(formHash);
		return true;
	}
	
	public override bool reciveResultData(Hashtable reciveData)
	{
		return true;
	}
}
