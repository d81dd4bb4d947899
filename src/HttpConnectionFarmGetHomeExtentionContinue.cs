/*
 * Sends a type and a continue type, both turned into strings, to the home extension continue
 * endpoint and stores the parsed return code, which starts at -1.
 */
using UnityEngine;
using System.Collections;

public class HttpConnectionFarmGetHomeExtentionContinue : HttpConnectionScriptBase
{
	public int returnCode = -1;
	
	public bool initSendData( int type, int continueType)
	{
		setUrl(UtilityFunction.makeURL("game","farm/gethomeextentioncontinue"));
		Hashtable formHash = new Hashtable();
		formHash.Add("type","" + type);
		formHash.Add("continue_type", "" + continueType);
		setFormData(formHash);
		return true;
	}
	
	public override bool reciveResultData(Hashtable reciveData)
	{
		returnCode	= int.Parse(((JSONObject)reciveData["return_code"]).str);
		return true;
	}
}
