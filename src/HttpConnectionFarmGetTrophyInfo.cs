/*
 * Fetches the current trophy's details into public fields. id, name and the two comments are kept
 * as strings, and type, lv and medal are parsed into ints.
 */
using UnityEngine;
using System.Collections;

public class HttpConnectionFarmGetTrophyInfo : HttpConnectionScriptBase
{
	public string id = string.Empty;
	public string name = string.Empty;
	public int type = 0;
	public int lv = 0;
	public int medal = 0;
	public string system_comment = string.Empty;
	public string reward_comment = string.Empty;
	
	public bool initSendData()
	{
		setUrl(UtilityFunction.makeURL("game", "farm/gettrophyinfo"));
		Hashtable formHash = new Hashtable();
		formHash.Add("dummy","0");
		setFormData(formHash);
		return true;
	}
	
	public override bool reciveResultData( Hashtable reciveData )
	{
		id       		= ((JSONObject)reciveData["id"]).str;
		name     		= ((JSONObject)reciveData["name"]).str;
		// int.Parse throws on a missing or non-numeric value; id and name have already been
		// updated by then, and the later fields keep their old values.
		type     		= int.Parse(((JSONObject)reciveData["type"]).str);
		lv       		= int.Parse(((JSONObject)reciveData["lv"]).str);
		medal    		= int.Parse(((JSONObject)reciveData["medal"]).str);
		system_comment	= ((JSONObject)reciveData["system_comment"]).str;
		reward_comment	= ((JSONObject)reciveData["reward_comment"]).str;
		
		return true;
	}
}
