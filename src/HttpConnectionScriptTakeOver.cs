/*
 * Transfers an account using a zaltevikId, uiid and platform id, always sending market_id as "2",
 * and stores the numeric success_flag in successCode.
 */
using System.Collections;

public class HttpConnectionScriptTakeOver:HttpConnectionScriptBase { 
	
	/// <summary>
	/// Stays -1 until a reply is parsed.
	/// </summary>
	public int successCode = -1;

	public HttpConnectionScriptTakeOver() {
	}
	
	public bool initSendData(string zaltevikId, string uiid, string platformId)
	{
		setUrl( UtilityFunction.makeURL( "game", "make/takeover" ) );

		Hashtable sendData = new Hashtable();
		sendData.Add( "zaltevik_id", zaltevikId );
		sendData.Add( "uiid", uiid );
		sendData.Add( "platform_id", platformId );
		sendData.Add( "market_id", "2" );
		
		setFormData( sendData );
		
		return true;
	}
	
	
	public override bool reciveResultData(Hashtable reciveData)
	{
		successCode = int.Parse(((JSONObject)reciveData["success_flag"]).str);
	    return true;
	}
}
