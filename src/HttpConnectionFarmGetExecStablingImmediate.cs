/*
 * Sends a stabling type and a horse id to the immediate stabling endpoint and stores the parsed
 * return code, which is -1 until a response arrives.
 */
using UnityEngine;
using System.Collections;

public class HttpConnectionFarmGetExecStablingImmediate : HttpConnectionScriptBase
{
	public int returnCode = -1;
	
	public bool initSendData( int stablingType, int horseId )
	{
		setUrl(UtilityFunction.makeURL("game","farm/getexecstablingimmediate"));
		Hashtable formHash = new Hashtable();
		// stabling_type is added as an int, while horse_id is turned into a string.
		formHash.Add("stabling_type", stablingType );
		formHash.Add("horse_id", "" + horseId );
		setFormData(formHash);
		return true;
	}
	
	public override bool reciveResultData(Hashtable reciveData)
	{
		returnCode	= int.Parse(((JSONObject)reciveData["return_code"]).str);
		return true;
	}
}
