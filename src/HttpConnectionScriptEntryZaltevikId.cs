/*
 * Registers a zaltevikId together with a uiid and platform id, and stores the server's
 * entry_result text unconverted in entryResult for the caller to interpret.
 */
using System.Collections;

public class HttpConnectionScriptEntryZaltevikId:HttpConnectionScriptBase { 
	
	/// <summary>
	/// Stays empty until a reply is parsed.
	/// </summary>
	public string entryResult = string.Empty;

	public HttpConnectionScriptEntryZaltevikId() {
	}
	
	public bool initSendData(string zaltevikId, string uiid, string platformId)
	{
		setUrl( UtilityFunction.makeURL( "game", "make/entryateamid" ) );

		Hashtable sendData = new Hashtable();
		sendData.Add( "zaltevik_id", zaltevikId );
		sendData.Add( "uiid", uiid );
		sendData.Add( "platform_id", platformId );

		setFormData( sendData );
		
		return true;
	}
	
	public override bool reciveResultData(Hashtable reciveData)
	{
		entryResult = ((JSONObject)reciveData["entry_result"]).str;
	    return true;
	}
}
