/*
 * Requests horse recovery information for a mode and a horse id, then parses the horse id, weight
 * limit, item list and first flag from the response into public fields. Each kept entry of
 * item_list becomes a table of string keys to string values in itemList.
 */
using UnityEngine;
using System;
using System.Collections;

public class HttpConnectionFarmHorseRecover : HttpConnectionScriptBase
{
    // 回収に必要な情報
    public int horseId = 0;
    public int weightLimit = 0;
    public ArrayList itemList = null;
	public bool firstFlag = false;	// 回収リストが無しから表示できた場合をここで記録しておく
	public int tired = 0; //ペナルティ疲労度
	
    /// <summary>
    /// When no horse id is given, -1 is sent; either way the id goes out as a string.
    /// </summary>
    public bool initSendData(int mode, int horseId = -1)
    {
		setUrl( UtilityFunction.makeURL( "game", "farm/gethorserecoverinfo" ) );
        Hashtable formHash = new Hashtable();
        formHash.Add("mode","" + mode);
        formHash.Add("horse_id","" + horseId);
        setFormData(formHash);
        return true;
    }

    public override bool reciveResultData(Hashtable reciveData)
    {
        horseId = int.Parse(((JSONObject)reciveData["horse_id"]).str);
        weightLimit = int.Parse(((JSONObject)reciveData["weight_limit"]).str);
        
        JSONObject itemJson = ((JSONObject)reciveData["item_list"]);
        itemList = new ArrayList();
        foreach(object item in itemJson.list){
          // Entries whose text is null are skipped, so itemList can be shorter than the JSON
          // array; for example, [item, null, item] gives two tables.
          if(item.ToString().CompareTo("null") != 0){
            JSONObject itemList_json = new JSONObject(item.ToString());

            Hashtable itemHashData = new Hashtable();
            for(int idx = 0; idx < itemList_json.list.Count; idx++){
              string strKey = (string)itemList_json.keys[idx];
              string strVal = ((JSONObject)itemList_json.list[idx]).str;
              itemHashData.Add(strKey, strVal);
            }

            itemList.Add(itemHashData);
          }
        }

        int flag = int.Parse(((JSONObject)reciveData["first_flag"]).str);

        // Only a value of exactly 1 sets firstFlag; 0 or any other number leaves it false.
        firstFlag = false;
        if(flag == 1){
            firstFlag = true;
        }

        return true;
    }

}
