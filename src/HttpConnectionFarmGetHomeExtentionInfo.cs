/*
 * Fetches home extension information, sending only a dummy field, and parses eleven numeric values
 * from the response into the public ints.
 */
using UnityEngine;
using System.Collections;

public class HttpConnectionFarmGetHomeExtentionInfo : HttpConnectionScriptBase
{
	public int type		  = 0;
	public int lv		  = 0;
	/// <summary>
	/// shell and medal start at -1 while the other fields start at 0; every field is overwritten
	/// once a response is parsed.
	/// </summary>
	public int shell   	  = -1;
	public int medal   	  = -1;
	public int year		  = 0;
	public int nowCount	  = 0;
	public int nowMax	  = 0;
	public int cancelMax  = 0;
	public int nowCount2  = 0;
	public int nowMax2	  = 0;
	public int cancelMax2 = 0;
	
	public bool initSendData()
	{
		setUrl(UtilityFunction.makeURL("game","farm/gethomeextentioninfo"));
		Hashtable formHash = new Hashtable();
		formHash.Add("dummy",1);
		setFormData(formHash);
		return true;
	}
	
	public override bool reciveResultData(Hashtable reciveData)
	{
		// Every value arrives as a JSON string and goes through int.Parse, so a missing key or a
		// value that is not a whole number throws; fields assigned before that point keep their
		// new values.
		type		= int.Parse(((JSONObject)reciveData["type"]).str);
		lv			= int.Parse(((JSONObject)reciveData["lv"]).str);
		shell		= int.Parse(((JSONObject)reciveData["shell"]).str);
		medal		= int.Parse(((JSONObject)reciveData["medal"]).str);
		year		= int.Parse(((JSONObject)reciveData["year"]).str);
		nowCount	= int.Parse(((JSONObject)reciveData["nowCount"]).str);
		nowMax 		= int.Parse(((JSONObject)reciveData["nowMax"]).str);
		cancelMax	= int.Parse(((JSONObject)reciveData["cancelMax"]).str);
		nowCount2	= int.Parse(((JSONObject)reciveData["nowCount2"]).str);
		nowMax2		= int.Parse(((JSONObject)reciveData["nowMax2"]).str);
		cancelMax2	= int.Parse(((JSONObject)reciveData["cancelMax2"]).str);
		return true;
	}
}
