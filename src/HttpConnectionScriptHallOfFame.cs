/*
 * Requests a horse's hall-of-fame record by id and converts the reply into horseData, a per-race
 * Hashtable array in raceListData, and jockeyName. Values in horseData and raceListData are
 * URL-unescaped, while jockeyName is copied as is.
 */
using System.Collections;


public class HttpConnectionScriptHallOfFame:HttpConnectionScriptBase
{

	//戻り値で取得する情報
	public System.Collections.Hashtable horseData;
	public string jockeyName;
  	public System.Collections.Hashtable[] raceListData;
	  
	public HttpConnectionScriptHallOfFame()
	{
	}
	
	
	public bool initSendData(string horseID)
	{
		setUrl( UtilityFunction.makeURL( "game", "halloffame/index" ) );

		Hashtable sendData = new Hashtable();
		// Concatenating with string.Empty turns a null horseID into an empty string instead of a
		// null value.
		sendData.Add( "horse_id", string.Empty + horseID ); 

		setFormData( sendData );
		
		return true;
	}
	
		
	public override bool reciveResultData(Hashtable reciveData)
	{
		horseData = new System.Collections.Hashtable();
    	// horse_data is re-parsed from its text, and Add throws if a key repeats.
    	JSONObject horseDataObj = new JSONObject( reciveData[ "horse_data" ].ToString() );
    	for(int j = 0; j < horseDataObj.list.Count; j++) {
            string key = (string)horseDataObj.keys[j];
            string val = UnityEngine.WWW.UnEscapeURL(((JSONObject)horseDataObj.list[j]).str);
            horseData.Add((object)key, (object)val);
		}
		
    	JSONObject racelistObj = new JSONObject( reciveData[ "race_list" ].ToString() );
		// The array is sized from the race count, so an empty list gives a zero-length array
		// rather than null.
		raceListData = new System.Collections.Hashtable[racelistObj.list.Count];
        for(int i=0; i<racelistObj.list.Count;i++)
        {
			JSONObject horseObj = new JSONObject( racelistObj[i].ToString() );
        	raceListData[i] = new System.Collections.Hashtable();
	    	for(int j = 0; j < horseObj.list.Count; j++) {
            	// Assigning through the indexer lets a later duplicate key overwrite an earlier
            	// one instead of throwing.
            	raceListData[i][horseObj.keys[j]] = UnityEngine.WWW.UnEscapeURL(((JSONObject)horseObj.list[j]).str);
        }
		}

		jockeyName = ((JSONObject)reciveData[ "jockey_name" ]).str;
		
	    return true;
	}
}
