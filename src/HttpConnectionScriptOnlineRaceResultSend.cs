/*
 * Posts a race result for one of the online race modes and reads back a numeric status, exposed by
 * getSuccessId and named by the SUCCESS_ID constants. The endpoint is chosen from online_race_type
 * with the same mode values as the get-data request, and the form always carries open_id,
 * race_unique_id and result.
 */
using System.Collections;

public class HttpConnectionScriptOnlineRaceResultSend:HttpConnectionScriptBase
{
	// 戻り値で取得する情報
	public const int SUCCESS_ID_ERROR = 0;
	public const int SUCCESS_ID_SUCCESS = 1;
	public const int SUCCESS_ID_ERROR_ACTION_POINT = 2;
	public const int SUCCESS_ID_ERROR_ALREADY_ENTRY = 3;
	public const int SUCCESS_ID_ERROR_TIME_OUT = 4;
	/// <summary>
	/// Stays 0, which equals SUCCESS_ID_ERROR, until a reply has been parsed.
	/// </summary>
	private int success_id;

	public HttpConnectionScriptOnlineRaceResultSend() {
	}
	
	public int getSuccessId() {
 		return success_id;
	}

	public bool initSendData( int open_id, int race_unique_id, string result, int online_race_type) {
		
		// The values 0, 1, 2, 3 and 9 each map to a raceresult endpoint; here the URL is set
		// before the form.
		switch(online_race_type) {
		case 0:	// オンラインレース用
			setUrl( UtilityFunction.makeURL( "game", "onlinerace/raceresult" ) );			
			break;
		case 1: // フレンド用
			setUrl( UtilityFunction.makeURL( "game", "friendrace/raceresult" ) );	
			break;	
		case 2:	// イベント用
			setUrl( UtilityFunction.makeURL( "game", "ev_impact/raceresult" ) );	
			break;	
		case 3:	// オンラインレース2用
			setUrl( UtilityFunction.makeURL( "game", "onlinerace2/raceresult" ) );	
			break;	
		case 9:	// 歴代王者マッチ
			setUrl( UtilityFunction.makeURL( "game", "ev_ghk_onlinebet/raceresult" ) );	
			break;	
		};

		Hashtable sendData = new Hashtable();
		sendData.Add( "open_id",  open_id);
		sendData.Add( "race_unique_id",  race_unique_id );
		sendData.Add( "result", result);
		
		setFormData( sendData );
		
		return true;
	}
	
	public override bool reciveResultData(Hashtable reciveData) {
		
		// データ解析
		if (reciveData["success_flg"] == null) {
			// Without success_flg the method returns false and success_id keeps its earlier value.
			return false;
		}
		
		string success_flg_str = UnityEngine.WWW.UnEscapeURL(((JSONObject)reciveData["success_flg"]).str);
		
		// The unescaped flag must be numeric; for example "3" gives
		// SUCCESS_ID_ERROR_ALREADY_ENTRY.
		this.success_id = int.Parse( success_flg_str );

	    return true;
	}
}
