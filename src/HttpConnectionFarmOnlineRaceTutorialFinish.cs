/*
 * Reports that the farm's online race tutorial is finished by posting success_flg as the int 1;
 * the response is not read.
 */
using UnityEngine;
using System.Collections;

public class HttpConnectionFarmOnlineRaceTutorialFinish : HttpConnectionScriptBase
{
	public bool initSendData()
	{
		setUrl( UtilityFunction.makeURL( "game", "farm/onlineracetutorialfarmfinish" ) );
		Hashtable formHash = new Hashtable();
		formHash.Add( "success_flg", 1 );
		setFormData( formHash );
		return true;
	}
	
	public override bool reciveResultData( Hashtable reciveData )
	{
		return true;
	}
}
