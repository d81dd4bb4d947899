/*
 * Asks for the stored husband name of a horse id and copies the returned string into husbandName,
 * which stays null until a response is parsed.
 */
using UnityEngine;
using System.Collections;

public class HttpConnectionFarmGetHusbandName : HttpConnectionScriptBase
{
	// ジョッキー名格納用
	public string husbandName;

	public bool initSendData(int horseId)
	{
		setUrl(UtilityFunction.makeURL("game", "farm/gethusbandname"));
		Hashtable formHash = new Hashtable();
		formHash.Add("horse_id","" + horseId);
		setFormData(formHash);
		return true;
	}
	
	public override bool reciveResultData(Hashtable reciveData)
	{
		husbandName = ((JSONObject)reciveData["husband_name"]).str;
		return true;
	}
}
