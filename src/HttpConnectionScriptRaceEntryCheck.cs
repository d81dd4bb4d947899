/*
 * Asks whether an entry already exists, without sending form data, and exposes the answer through
 * isExists.
 */
using System;
using System.Collections;

public class HttpConnectionScriptRaceEntryCheck:HttpConnectionScriptBase
{
	
	//戻り値で取得する情報
	public bool _resultExistFlg;
	
	public HttpConnectionScriptRaceEntryCheck()
	{
	}
	
	public bool isExists()
	{
		return _resultExistFlg;
	}

	public bool initSendData()
	{
		setUrl( UtilityFunction.makeURL( "game", "race/raceEntryCheck" ) );

		return true;
	}
	
	public override bool reciveResultData(Hashtable reciveData)
	{
		//既に存在チェック
		_resultExistFlg = false;
		if (reciveData["join_flg"] == null) {
			return false;
		}
		string ret = ((JSONObject)reciveData["join_flg"]).str;
		if (ret.CompareTo("true") == 0){
			_resultExistFlg = true;
			return true;
		}
		
		return true;
	}
}
