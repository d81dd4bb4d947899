/*
 * Sends lc and pdid with a fixed version string to the purchase request endpoint and stores the
 * sequence id and quantity the server returns.
 */
using UnityEngine;
using System.Collections;

public class HttpConnectionPurchaseRequest : HttpConnectionScriptBase
{
	public string sequenceId = string.Empty;
	public int    quantity   = 1;
	
	public bool initSendData(string lc, string pdid)
	{
		setUrl(UtilityFunction.makeURL("game", "purchase/request"));
		Hashtable formHash = new Hashtable();
		formHash.Add("lc",lc);
		formHash.Add("pdid",pdid);
		formHash.Add("version","1.2.7");
		setFormData(formHash);
		return true;
	}
	
	public override bool reciveResultData(Hashtable reciveData)
	{
		sequenceId	= ((JSONObject)reciveData["sequence_id"]).str;
		// quantity is a JSON number cast to int, so a value such as 3.0 becomes 3.
		quantity	= (int)((JSONObject)reciveData["quantity"]).n;
		return true;
	}
}
