/*
 * Asks for one item id and flattens the returned item_info object into itemInfo, a table of string
 * keys to string values that is rebuilt on each response.
 */
using UnityEngine;
using System.Collections;

public class HttpConnectionFarmGetItemInfo : HttpConnectionScriptBase
{
	// アイテム情報格納用
	public Hashtable itemInfo;

	public bool initSendData(int itemId)
	{
		setUrl(UtilityFunction.makeURL("game", "farm/getiteminfo"));
		Hashtable formHash = new Hashtable();
		formHash.Add("item_id","" + itemId);
		setFormData(formHash);
		return true;
	}
	
	public override bool reciveResultData(Hashtable reciveData)
	{
		// アイテム情報をhashに登録します
	  	itemInfo = new Hashtable();
	  	// The entry is parsed again from its text; keys and values are paired by index, and each
	  	// value is read through str.
	  	JSONObject itemInfo_json = new JSONObject(reciveData["item_info"].ToString());
	  	for(int idx = 0; idx < itemInfo_json.list.Count; idx++){
	    	string strKey = (string)itemInfo_json.keys[idx];
	    	string strVal = ((JSONObject)itemInfo_json.list[idx]).str;
	    	itemInfo.Add(strKey, strVal);
	  	}
		return true;
	}
}
