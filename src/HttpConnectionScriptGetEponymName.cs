/*
 * Requests an eponym text and its position value. The request carries only a field named dummy set
 * to -1, and the reply fills eponym and eponymPos.
 */
using System.Collections;

public class HttpConnectionScriptGetEponymName : HttpConnectionScriptBase {

	public string eponym;            // 産駒について
	public int eponymPos;            // 産駒縦軸
	public HttpConnectionScriptGetEponymName() {
	}
	
	public bool initSendData() {		
		setUrl( UtilityFunction.makeURL( "game", "born/eponymname" ) );

		Hashtable sendData = new Hashtable();
		sendData.Add( "dummy", -1 );

		setFormData( sendData );
		
		return true;            // 成功
	}
	
	
	//
	// 受信データの解析
	//   戻り値：判定が必要な情報
	//
	public override bool reciveResultData(Hashtable reciveData) {
		eponym = ((JSONObject)reciveData["eponym"]).str;
		// eponym_pos must be numeric text: "3" gives 3, and anything else throws FormatException.
		eponymPos = int.Parse(((JSONObject)reciveData["eponym_pos"]).str);
	    return true;
	}
}
