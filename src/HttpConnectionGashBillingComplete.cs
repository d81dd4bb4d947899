/*
 * Forwards nine payment values, all strings, to the gash completion endpoint. From the response it
 * stores the sequence id, product id, transaction id and purchase time, which stay empty until a
 * response is parsed.
 */
using UnityEngine;
using System.Collections;

public class HttpConnectionGashBillingComplete : HttpConnectionScriptBase
{
	public string sequenceId    = string.Empty;
	public string productId   = string.Empty;
	
	public string transactionId = string.Empty;
	public string purchaseAt    = string.Empty;
	
	public bool initSendData(string platformId, string deviceId, string state, string tpid, string code, string region, string token, string amount, string point)
	{
		setUrl(UtilityFunction.makeURL("game", "gash/complete"));
		Hashtable formHash = new Hashtable();
		// Every argument is passed unchanged under its own key, and unlike the other billing
		// requests, no version field is added.
		formHash.Add("platform_id",platformId);
		formHash.Add("device_id",deviceId);
		formHash.Add("state",state);
		formHash.Add("tpid",tpid);
		formHash.Add("code",code);
		formHash.Add("region",region);
		formHash.Add("token",token);
		formHash.Add("amount",amount);
		formHash.Add("point",point);
		setFormData(formHash);
		return true;
	}
	
	public override bool reciveResultData(Hashtable reciveData)
	{
		sequenceId	  = ((JSONObject)reciveData["sequence_id"]).str;
		productId     = ((JSONObject)reciveData["product_id"]).str;
		transactionId = ((JSONObject)reciveData["transaction_id"]).str;
		purchaseAt    = ((JSONObject)reciveData["purchase_at"]).str;
		return true;
	}
}
