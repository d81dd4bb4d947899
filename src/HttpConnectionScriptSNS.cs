/*
 * Calls the social network endpoint without form data, and stores the URL-unescaped
 * connection_result text and the raw reward text.
 */
using System.Collections;

public class HttpConnectionScriptSNS : HttpConnectionScriptBase
{
	//
	// メンバ変数定義
	//
	public string _resultString;
	public string reward;
	
	public HttpConnectionScriptSNS()
	{
	}
	
	public bool initSendData()
	{
		setUrl( UtilityFunction.makeURL("game", "socialnetwork/index"));
		return true;            // 成功
	}
	
	public override bool reciveResultData(Hashtable jsonObj) {
		this._resultString = UnityEngine.WWW.UnEscapeURL( ((JSONObject)jsonObj["connection_result"]).str );
		this.reward = ((JSONObject)jsonObj["reward"]).str;

    	return true;
	}
}
