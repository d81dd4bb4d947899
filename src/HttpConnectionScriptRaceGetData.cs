/*
 * Loads the current race. The encrypted "data" field is decrypted, URL-unescaped, logged and
 * parsed into a key-to-JSONObject table. A OneRaceData is built from that table only when
 * exist_flg is 1.
 */
using System.Collections;

public class HttpConnectionScriptRaceGetData : HttpConnectionScriptBase
{
	// 戻り値で取得する情報
	private bool existRaseFlg ;
	private OneRaceData oneRaceCata;
	
	public HttpConnectionScriptRaceGetData() {	
	}
	
	public bool existsRase() {
		return existRaseFlg;
	}
	
	public OneRaceData getOneRaceData() {
		return oneRaceCata;
	}

	public bool initSendData() {
		setUrl( UtilityFunction.makeURL( "game", "race/racegetdata" ) );

		return true;
	}
	
	public override bool reciveResultData(Hashtable reciveData) {
		
		// データ解析
		if (reciveData["data"] == null) {
			// Returning false leaves both results untouched.
			return false;
		}
		string decryptData =  UtilityFunction.tdesDecrypt(((JSONObject)reciveData["data"]).str);
		decryptData = UnityEngine.WWW.UnEscapeURL( decryptData );
		UnityEngine.Debug.Log( "***** decryptData = " + decryptData );
			    
		JSONObject dataObj = new JSONObject( decryptData );
		Hashtable thash = new System.Collections.Hashtable();
		for(int j = 0; j < dataObj.list.Count; j++) {
	        // Add throws if the decrypted object repeats a key.
	        thash.Add( dataObj.keys[j], (JSONObject)dataObj.list[j] );
	    }
		
		// 開催有無判定
    	if( int.Parse( ((JSONObject)thash["exist_flg"]).str ) == 1 ) {
    		existRaseFlg = true;        // ホースにレースあり
			oneRaceCata = new OneRaceData();
    		oneRaceCata.init( thash );
    	}
		
		return true;
	}
}
