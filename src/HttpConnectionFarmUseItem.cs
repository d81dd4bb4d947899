/*
 * Uses an item on a horse by sending the horse id, item id and use type, then parses ret_code from
 * the response into retCode.
 */
using UnityEngine;
using System.Collections;

public class HttpConnectionFarmUseItem : HttpConnectionScriptBase
{
    // アイテム使用の結果
    public int retCode = 0;

    public bool initSendData(int horseId, string itemId, int useType)
    {
		setUrl( UtilityFunction.makeURL( "game", "farm/useitem" ) );
        Hashtable formHash = new Hashtable();
        formHash.Add("horse_id","" + horseId);
        // itemId is already a string and goes in unchanged, while the two int arguments are turned
        // into strings.
        formHash.Add("item_id", itemId);
        formHash.Add("use_type", "" + useType);
        setFormData(formHash);
        return true;
    }

    public override bool reciveResultData(Hashtable reciveData)
    {
        retCode = int.Parse(((JSONObject)reciveData["ret_code"]).str);
        return true;
    }

}
