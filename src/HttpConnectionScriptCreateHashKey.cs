/*
 * Posts a public key to the session creation endpoint and stores the returned hash in
 * _resultString after URL-unescaping it; for example, %2B becomes +.
 */
using UnityEngine;
using System.Collections;

public class HttpConnectionScriptCreateHashKey : HttpConnectionScriptBase
{
	public string _resultString;

    public bool initSendData(string publicKey)
	{
		setUrl(UtilityFunction.makeURL("game","session/create"));

        Hashtable formHash = new Hashtable();
        formHash.Add("pk", publicKey);

        setFormData(formHash);
        return true;
    }

    public override bool reciveResultData(Hashtable reciveData)
    {
		_resultString=WWW.UnEscapeURL(((JSONObject)reciveData["hash"]).str);
        return true;
    }
}
