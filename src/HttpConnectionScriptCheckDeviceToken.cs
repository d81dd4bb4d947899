/*
 * Sends a device token and platform id and reads back the account record tied to them.
 * reciveResultData copies the success flag, the identity strings and three uniform values into
 * public fields, which keep their initial values until a reply is parsed.
 */
using System.Collections;

public class HttpConnectionScriptCheckDeviceToken:HttpConnectionScriptBase { 
	
	/// <summary>
	/// Stays -1 until a reply is parsed, so -1 means no result yet rather than a server code.
	/// </summary>
	public int successCode = -1;
	
	public string inviteId = string.Empty;
	public string name = string.Empty;
	public string eponym = string.Empty;
	public string date = string.Empty;
	public string lastPlayDate = string.Empty;
	
	public int uniformType;
	public int uniformColor;
	public int uniformPatternColor;

	public HttpConnectionScriptCheckDeviceToken() {
	}
	
	public bool initSendData(string deviceToken, string platformId)
	{
		setUrl( UtilityFunction.makeURL( "game", "make/checkDeviceToken" ) );

		Hashtable sendData = new Hashtable();
		sendData.Add( "device_token", deviceToken );
		sendData.Add( "platform_id", platformId );

		setFormData( sendData );
		
		return true;
	}
	
	public override bool reciveResultData(Hashtable reciveData)
	{
		// Every listed key must be present: a missing key makes the cast yield null and .str throw
		// NullReferenceException, and non-numeric text makes int.Parse throw, either way stopping
		// the remaining assignments.
		successCode = int.Parse(((JSONObject)reciveData["success_flag"]).str);
		
		inviteId = ((JSONObject)reciveData["invite_id"]).str;
		name = ((JSONObject)reciveData["name"]).str;
		eponym = ((JSONObject)reciveData["eponym"]).str;
		date = ((JSONObject)reciveData["date"]).str;
		lastPlayDate = ((JSONObject)reciveData["last_play_date"]).str;
		uniformType = int.Parse(((JSONObject)reciveData["uniform_type"]).str);
		uniformColor = int.Parse(((JSONObject)reciveData["uniform_color"]).str);
		uniformPatternColor = int.Parse(((JSONObject)reciveData["uniform_pattern_color"]).str);
		
	    return true;
	}
}
