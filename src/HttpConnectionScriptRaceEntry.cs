/*
 * Enters a horse into a race and records whether the entry succeeded, along with an error text
 * when the server sends one.
 */
using System;
using System.Collections;

public class HttpConnectionScriptRaceEntry:HttpConnectionScriptBase
{
	
	//戻り値で取得する情報
	public bool _resultJoinSccessFlg;
	/// <summary>
	/// Starts as the localized text Localiz.str[718] and is replaced only when the reply flag is
	/// "error".
	/// </summary>
	public string _errorText = Localiz.str[718];
	
	public HttpConnectionScriptRaceEntry()
	{
	}
	
	public bool isJoinSccess()
	{
		return _resultJoinSccessFlg;
	}
	
	public String getErrorText()
	{
		return _errorText;
	}

	public bool initSendData(int race_id, int horse_id)
	{
		setUrl( UtilityFunction.makeURL( "game", "race/raceEntry" ) );

		Hashtable sendData = new Hashtable();
		sendData.Add( "race_id", race_id );
		sendData.Add( "horse_id", horse_id );
		
		setFormData( sendData );
		
		return true;
	}
	
		public override bool reciveResultData(Hashtable reciveData)
	{
		//エントリーに成功 or 失敗
		_resultJoinSccessFlg = false;
		if (reciveData["join_sccess_flg"] == null) {
			return false;
		}
		string ret = ((JSONObject)reciveData["join_sccess_flg"]).str;
		// Only the exact text "true" counts as success. "error" copies the server's error text,
		// and any other value returns true with the flag still false.
		if (ret.CompareTo("true") == 0){
			_resultJoinSccessFlg = true;
			return true;
		} else if(ret.CompareTo("error") == 0) {
			this._errorText = ((JSONObject)reciveData["error"]).str;
		}
		
		return true;
	}
}
