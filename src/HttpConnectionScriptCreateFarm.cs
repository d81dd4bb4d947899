/*
 * Sends encrypted farm creation data to the create farm endpoint and stores the create_result
 * string in _resultString.
 */
using UnityEngine;
using System.Collections;


public class HttpConnectionScriptCreateFarm : HttpConnectionScriptBase
{
	public string _resultString;

    public bool initSendData( string encryptData )
    {
        ConnectionData connectionData = ConnectionData.getInstance();

		setUrl(UtilityFunction.makeURL("game","make/createfarm"));
        Hashtable formHash = new Hashtable();
        formHash.Add("data", encryptData);
        setFormData(formHash);

        // The device id from the shared ConnectionData instance is sent in the X-Custom-Identifier
        // header, next to the form data.
        Hashtable headerData = new Hashtable();
        headerData.Add("X-Custom-Identifier", connectionData.getDeviceId());
        setHeaderData(headerData);

        return true;
    }

    public override bool reciveResultData(Hashtable reciveData)
    {
		_resultString = ((JSONObject)reciveData["create_result"]).str;
        return true;
    }
}
