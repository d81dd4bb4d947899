/*
 * Posts a race result for an open_id and reads back a success flag, an open status object, and
 * class-up and status-open strings.
 */
using System;
using System.Collections;

public class HttpConnectionScriptRaceResultSend:HttpConnectionScriptBase {
	// 戻り値で取得する情報
	public bool successFlg;
	
	public JSONObject openStatus; 
	public string classUp;
	public string statusOpen;
	
	public HttpConnectionScriptRaceResultSend() {	
	}
	
	public bool initSendData( int open_id, string result ) {
		UnityEngine.Debug.Log( result );
		setUrl( UtilityFunction.makeURL( "game", "race/raceresult" ) );

		Hashtable sendData = new Hashtable();
		sendData.Add( "open_id",  open_id);
		sendData.Add( "result", result);
		
		setFormData( sendData );
		
		return true;
	}
	
	public override bool reciveResultData(Hashtable reciveData) {
		
		// データ解析
		if (reciveData["success_flg"] == null) {
			// Returns false before any field is assigned.
			return false;
		}
		
		string success_flg = ((JSONObject)reciveData["success_flg"]).str;
		// Keeps the JSONObject itself, so the caller reads its structure directly.
		this.openStatus = (JSONObject)reciveData["open_status"];
		this.classUp = ((JSONObject)reciveData["class_up"]).str;
		this.statusOpen = ((JSONObject)reciveData["status_open"]).str;
		
		// Only the exact text "1" sets successFlg; any other value leaves it unchanged.
		if ( success_flg.CompareTo( "1" ) == 0 ) {	// ok
			this.successFlg = true;
 		}

	    return true;
	}
}
