/*
 * Moves the account identified by inviteId to a device token, platform and uiid, and stores the
 * reply's numeric success_flag in successCode, which stays -1 until a reply is parsed.
 */
using System.Collections;

public class HttpConnectionScriptTakeOverDeviceToken:HttpConnectionScriptBase { 
	
	public int successCode = -1;

	public HttpConnectionScriptTakeOverDeviceToken() {
	}
	
	public bool initSendData(string inviteId, string deviceToken, string platformId, string uiid)
	{
		setUrl( UtilityFunction.makeURL( "game", "make/takeOverDeviceToken" ) );

		Hashtable sendData = new Hashtable();
		sendData.Add( "invite_id", inviteId );
		sendData.Add( "device_token", deviceToken );
		sendData.Add( "platform_id", platformId );
		sendData.Add( "uiid", uiid );

		setFormData( sendData );
		
		return true;
	}
	
	
	public override bool reciveResultData(Hashtable reciveData)
	{
		// A missing or non-numeric success_flag throws an exception rather than returning false.
		successCode = int.Parse(((JSONObject)reciveData["success_flag"]).str);
	    return true;
	}
}
