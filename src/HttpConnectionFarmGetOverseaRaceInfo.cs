/*
 * Requests overseas race information for a month and copies the oversearace_info object into
 * overseaRaceInfo as string keys to string values. The table is built again from scratch on each
 * response.
 */
using UnityEngine;
using System.Collections;

public class HttpConnectionFarmGetOverseaRaceInfo : HttpConnectionScriptBase
{
	// 海外レース情報格納用
	public Hashtable overseaRaceInfo;

	public bool initSendData( int month )
	{
		
		setUrl(UtilityFunction.makeURL("game","farm/getoversearaceinfo"));
		Hashtable formHash = new Hashtable();
		formHash.Add( "month", "" + month );
		setFormData(formHash);
		return true;
	}
	
	public override bool reciveResultData(Hashtable reciveData)
	{
		// 海外レース情報をhashに登録します
	  	overseaRaceInfo = new Hashtable();
	  	JSONObject overseaRaceInfo_json = new JSONObject(reciveData["oversearace_info"].ToString());
	  	// Each key is paired with the value at the same position in keys and list; for example,
	  	// keys[2] goes with list[2].
	  	for(int idx = 0; idx < overseaRaceInfo_json.list.Count; idx++){
	    	string strKey = (string)overseaRaceInfo_json.keys[idx];
	    	string strVal = ((JSONObject)overseaRaceInfo_json.list[idx]).str;
	    	overseaRaceInfo.Add(strKey, strVal);
	  	}
		return true;
	}

}
