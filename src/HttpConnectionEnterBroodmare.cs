/*
 * Posts a horse id, as a string, to the broodmare entry endpoint; the response holds nothing this
 * class keeps, so reciveResultData only returns true.
 */
using UnityEngine;
using System.Collections;


public class HttpConnectionEnterBroodmare : HttpConnectionScriptBase
{
	public bool initSendData( int horseId )
	{
		setUrl(UtilityFunction.makeURL("game","farm/enterBroodmare"));
		Hashtable formHash = new Hashtable();
		formHash.Add("horse_id", "" + horseId );
		setFormData(formHash);
		return true;
	}
	
	public override bool reciveResultData(Hashtable reciveData)
	{
		return true;
	}
}
