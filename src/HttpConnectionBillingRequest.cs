/*
 * Asks the billing request endpoint to open a purchase for pdid and keeps the sequence id and
 * quantity that the server returns.
 */
using UnityEngine;
using System.Collections;

public class HttpConnectionBillingRequest : HttpConnectionScriptBase
{
	public string sequenceId = string.Empty;
	public int    quantity   = 1;
	
	public bool initSendData(string lc, string pdid)
	{
		setUrl(UtilityFunction.makeURL("game", "billing/request"));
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
		// quantity arrives as a JSON number, so n is cast to int and any fraction is dropped; for
		// example, 2.0 becomes 2.
		quantity	= (int)((JSONObject)reciveData["quantity"]).n;
		return true;
	}
}
