/*
 * Requests a session reset by posting a fixed data value, then reads auth_result from the response
 * into _resultString.
 */
using UnityEngine;
using System.Collections;


public class HttpConnectionScriptSessionReset : HttpConnectionScriptBase
{
    public string _resultString;

    public bool initSendData()
    {
		setUrl(UtilityFunction.makeURL("game","session/reset"));
        Hashtable formHash = new Hashtable();
        formHash.Add("data", "aaa");
        setFormData(formHash);

        return true;
    }

    public override bool reciveResultData(Hashtable reciveData)
    {
		// If auth_result is missing, the cast gives null and reading .str throws.
		_resultString = ((JSONObject)reciveData["auth_result"]).str;
        return true;
    }
}
