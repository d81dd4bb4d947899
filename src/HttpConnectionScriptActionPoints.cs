/*
 * Fetches the player's action point count. initSendData sets only the endpoint and sends no form
 * fields, and reciveResultData fills actionPoints from the reply.
 */
using System.Collections;

public class HttpConnectionScriptActionPoints : HttpConnectionScriptBase 
{
	//
	// メンバ変数定義
	//
	public int actionPoints;

	public HttpConnectionScriptActionPoints()
	{	
	}
	
	public bool initSendData() {
		
		setUrl( UtilityFunction.makeURL( "game", "farm/getactionpoints" ) );
		
		return true;
	}

	public override bool reciveResultData( Hashtable reciveData ) {
		
		// The text is URL-unescaped before int.Parse, so "12" gives 12, while non-numeric text
		// throws FormatException.
		this.actionPoints = int.Parse( UnityEngine.WWW.UnEscapeURL(((JSONObject)reciveData[ "action_points" ]).str) );
		
    	return true;
	}
}
