/*
 * Sends a flag key and a horse id to the horse comment flag endpoint; nothing from the response is
 * kept, so reciveResultData only returns true.
 */
using UnityEngine;
using System.Collections;

public class HttpConnectionFarmHorseCommentSetFlag : HttpConnectionScriptBase
{
	public bool initSendData( string key, int horseId )
	{
		setUrl(UtilityFunction.makeURL("game","farm/horseCommentSetFlag"));
		Hashtable formHash = new Hashtable();
		formHash.Add("key", key );
		formHash.Add( "horse_id", "" + horseId );
		setFormData(formHash);
		return true;
	}
	
	public override bool reciveResultData(Hashtable reciveData)
	{
		return true;
	}

}
