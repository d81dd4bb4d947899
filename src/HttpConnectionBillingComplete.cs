/*
 * Sends signed in-app purchase data to the billing completion endpoint and keeps what the server
 * returns for the finished purchase. initSendData builds the request, and reciveResultData, given
 * the parsed response, fills the four public strings.
 */
using UnityEngine;
using System.Collections;

public class HttpConnectionBillingComplete : HttpConnectionScriptBase
{
	public string sequenceId    = string.Empty;
	public string productId   = string.Empty;
	
	public string transactionId = string.Empty;
	public string purchaseAt    = string.Empty;
	
	public bool initSendData(string inappSignedData, string inappSignature)
	{
		setUrl(UtilityFunction.makeURL("game", "billing/complete"));
		Hashtable formHash = new Hashtable();
		formHash.Add("inapp_signed_data",inappSignedData);
		formHash.Add("inapp_signature",inappSignature);
		formHash.Add("version","1.2.7");
		setFormData(formHash);
		return true;
	}
	
	public override bool reciveResultData(Hashtable reciveData)
	{
		// Each key must be present, because a missing key casts to null and reading .str on it
		// throws.
		sequenceId	  = ((JSONObject)reciveData["sequence_id"]).str;
		productId     = ((JSONObject)reciveData["product_id"]).str;
		transactionId = ((JSONObject)reciveData["transaction_id"]).str;
		purchaseAt    = ((JSONObject)reciveData["purchase_at"]).str;
		return true;
	}
}
