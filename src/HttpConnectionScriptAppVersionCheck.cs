/*
 * Sends the platform id and app version to the version check endpoint and reads back a result type
 * and two urls. result_type is compared against the two constants, where 1 means no update exists
 * and 2 means one does, and it stays 0 until a response is parsed.
 */
using UnityEngine;
using System.Collections;

public class HttpConnectionScriptAppVersionCheck : HttpConnectionScriptBase
{
	public const int RESULT_TYPE_SUCCESS = 1; // アプリの更新が存在しない
	public const int RETULT_TYPE_ERROR_VERSION = 2; // アプリの更新が存在
	public int result_type = 0;
	public string url = string.Empty;
	public string resourceUrl = string.Empty;
	
    public bool initSendData(string platformId, string appVersion)
	{
		setUrl(UtilityFunction.makeURL("game","init/appversioncheck"));
        Hashtable formHash = new Hashtable();
        formHash.Add("platform_id", platformId);
        formHash.Add("app_version", appVersion);
        setFormData(formHash);
        return true;
    }

    public override bool reciveResultData(Hashtable reciveData)
    {
        result_type = int.Parse(((JSONObject)reciveData["result_type"]).str);
        url = ((JSONObject)reciveData["url"]).str;
        resourceUrl = ((JSONObject)reciveData["resource_url"]).str;

        return true;
    }
}
