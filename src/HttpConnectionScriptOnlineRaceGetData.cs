/*
 * Loads one race's data for several online race modes. initSendData picks the endpoint from
 * online_race_type. reciveResultData decrypts the "data" field, URL-unescapes it, parses it into a
 * key-to-JSONObject table and hands that table to OneRaceData.init. The results are read back
 * through getGotoScene and getOneRaceData.
 */
using System.Collections;

public class HttpConnectionScriptOnlineRaceGetData:HttpConnectionScriptBase
{
	// 戻り値で取得する情報
	int gotoScene;
	private OneRaceData oneRaceCata;
	
	
	public HttpConnectionScriptOnlineRaceGetData()
	{
	}
	
	// シーン取得
	public int getGotoScene() {
		return gotoScene;
	}
	
	// OnlineRace情報取得
	public OneRaceData getOneRaceData() {
		return oneRaceCata;
	}

	/// <summary>
	/// With no arguments all three values are 0, which selects onlinerace/getdata.
	/// </summary>
	public bool initSendData(int open_id = 0, int race_unique_id = 0, int online_race_type = 0)
	{
		Hashtable sendData = new Hashtable();
		sendData.Add( "online_race_type", online_race_type );
		sendData.Add( "open_id", open_id );
		sendData.Add( "race_unique_id", race_unique_id );
		
		// The same three fields are sent for every mode; only the URL differs.
		setFormData( sendData );
		
		// Only the values 0, 1, 2, 3 and 9 assign a URL in this switch.
		switch(online_race_type) {
		case 0:	// オンラインレース用
			setUrl( UtilityFunction.makeURL( "game", "onlinerace/getdata" ) );
			break;
		case 1: // フレンドマッチ用
			setUrl( UtilityFunction.makeURL( "game", "friendrace/getdata" ) );
			break;
		case 2: // イベント用
			setUrl( UtilityFunction.makeURL( "game", "ev_impact/getdata" ) );
			break;
		case 3: // オンラインレース2用
			setUrl( UtilityFunction.makeURL( "game", "onlinerace2/getdata" ) );
			break;
		case 9: // 歴代王者マッチ用
			setUrl( UtilityFunction.makeURL( "game", "ev_ghk_onlinebet/getdata" ) );
			break;
    	};
		return true;
	}
	
	public override bool reciveResultData(Hashtable reciveData)
	{
		// データ解析
		if (reciveData["data"] == null) {
			// Returning false leaves gotoScene and oneRaceCata as they were.
			return false;
		}
		
		// The steps must run in this order: decrypt, then unescape, then parse as JSON.
		string decryptData =  UtilityFunction.tdesDecrypt(((JSONObject)reciveData["data"]).str);
		decryptData = UnityEngine.WWW.UnEscapeURL( decryptData );
			    
		JSONObject dataObj = new JSONObject( decryptData );
		Hashtable thash = new System.Collections.Hashtable();
		for(int j = 0; j < dataObj.list.Count; j++) {
			thash.Add( dataObj.keys[j], (JSONObject)dataObj.list[j] );
		}

   		// goto_scene is read from the outer reply, not from the decrypted data.
   		gotoScene = int.Parse(((JSONObject)reciveData["goto_scene"]).str);

   		// OneRaceクラスにセット
   		oneRaceCata = new OneRaceData();
   		oneRaceCata.init( thash );
	    return true;
	}
}
