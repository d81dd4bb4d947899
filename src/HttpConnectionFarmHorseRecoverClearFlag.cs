/*
 * Sends a mode and a horse id, as strings, to the endpoint that clears the horse recovery flag;
 * the response is not read, and retCode keeps its initial 0.
 */
using UnityEngine;
using System.Collections;

public class HttpConnectionFarmHorseRecoverClearFlag : HttpConnectionScriptBase
{
    // 結果
    public int retCode = 0;

    public bool initSendData(int modeType, int horseId)
    {
		setUrl( UtilityFunction.makeURL( "game", "farm/clearhorserecoverflag" ) );
        Hashtable formHash = new Hashtable();
        formHash.Add("mode","" + modeType);
        formHash.Add("horse_id","" + horseId);
        setFormData(formHash);
        return true;
    }

    public override bool reciveResultData(Hashtable reciveData)
    {
        return true;
    }
}
