/*
 * Asks the farm endpoint whether a broodmare can be entered and parses return_code into
 * returnCode, which stays -1 until a response is handled.
 */
using UnityEngine;
using System.Collections;

public class HttpConnectionCheckEnterBroodmare : HttpConnectionScriptBase
{
	public int returnCode = -1;
	
	public bool initSendData()
	{
		setUrl(UtilityFunction.makeURL("game","farm/checkEnterBroodmare"));
		
		Hashtable formHash = new Hashtable();
		formHash.Add("dummy",1);
		setFormData(formHash);
		return true;
	}
	
	public override bool reciveResultData(Hashtable reciveData)
	{
		returnCode	= int.Parse(((JSONObject)reciveData["return_code"]).str);
		return true;
	}
}
