/*
 * Marks a trophy as finished by posting its id string unchanged; the response holds nothing that
 * this class stores.
 */
using UnityEngine;
using System.Collections;

public class HttpConnectionFarmTrophyFinish : HttpConnectionScriptBase
{
	public bool initSendData( string trophyId )
	{
		setUrl( UtilityFunction.makeURL( "game", "farm/trophyfinish" ) );
		Hashtable formHash = new Hashtable();
		formHash.Add( "trophy_id", trophyId );
		setFormData( formHash );
		return true;
	}
	
	public override bool reciveResultData(Hashtable reciveData)
	{
		return true;
	}
}
