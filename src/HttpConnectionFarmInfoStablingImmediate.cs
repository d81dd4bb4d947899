/*
 * Asks the immediate stabling info endpoint about one horse and parses ret_code into retCode,
 * which stays 0 until a response is handled.
 */
using UnityEngine;
using System.Collections;

public class HttpConnectionFarmInfoStablingImmediate : HttpConnectionScriptBase
{
    // 即時放牧確認情報
    public int retCode = 0;

    public bool initSendData(int horseId)
    {
		setUrl( UtilityFunction.makeURL( "game", "farm/infostablingimmediate" ) );
        Hashtable formHash = new Hashtable();
        formHash.Add("horse_id","" + horseId);
        setFormData(formHash);
        return true;
    }

    public override bool reciveResultData(Hashtable reciveData)
    {
        // int.Parse throws if ret_code is missing or is not a whole number string.
        retCode = int.Parse(((JSONObject)reciveData["ret_code"]).str);
        return true;
    }
}
