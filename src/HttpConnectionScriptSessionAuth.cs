/*
 * Sends encrypted authentication data to the session auth endpoint, with the device id from
 * ConnectionData in the X-Custom-Identifier header. It stores the auth result and invite id that
 * come back.
 */
using UnityEngine;
using System.Collections;

public class HttpConnectionScriptSessionAuth : HttpConnectionScriptBase
{
	public string _resultString;
	public string inviteId;

    public bool initSendData(string encryptData)
    {
		ConnectionData connectionData = ConnectionData.getInstance();

		setUrl(UtilityFunction.makeURL("game","session/auth"));
        Hashtable formHash = new Hashtable();
        formHash.Add("data", encryptData);
        setFormData(formHash);

        Hashtable headerData = new Hashtable();
        headerData.Add("X-Custom-Identifier", connectionData.getDeviceId());
        setHeaderData(headerData);

        return true;
    }

    public override bool reciveResultData(Hashtable reciveData)
    {
		// Both keys must be present, because a missing one casts to null and reading .str on it
		// throws.
		_resultString = ((JSONObject)reciveData["auth_result"]).str;
		inviteId      = ((JSONObject)reciveData["invite_id"]).str;
		
        return true;
    }
}
