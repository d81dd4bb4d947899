/*
 * Submits a name for a horse, together with a breeding flag, and records the server's numeric
 * result in resultNo.
 */
using System.Collections;

public class HttpConnectionScriptPonyName : HttpConnectionScriptBase
{
	public int resultNo;
		
	public HttpConnectionScriptPonyName()
	{	
	}
	
	public bool initSendData(int horseId, string name, bool breedingRecoverFlag)
	{
		setUrl( UtilityFunction.makeURL( "game", "born/ponyname" ) );

		Hashtable sendData = new Hashtable();
		sendData.Add( "horse_id", horseId );
		sendData.Add( "name", name);
		
		// The bool is sent as 1 for true and 0 for false.
		if(breedingRecoverFlag){ 
			sendData.Add( "breeding", 1 );
		}else{
			sendData.Add( "breeding", 0 );
		}
		
		setFormData( sendData );
		
		return true;
	}
	
	public override bool reciveResultData(Hashtable reciveData)
	{
		//blank or error
		this.resultNo = -1;
		if (reciveData["result_no"] == null) {
			return false;
		}
		
		this.resultNo = int.Parse(((JSONObject)reciveData["result_no"]).str);
		return true;
	}
}
