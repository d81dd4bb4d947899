/*
 * Sends pdid, rcpt and trid with a fixed version string to the purchase completion endpoint and
 * stores the product id, transaction id and purchase time that are returned.
 */
using UnityEngine;
using System.Collections;

public class HttpConnectionPurchaseComplete : HttpConnectionScriptBase
{
	public string productId   = string.Empty;
	public string transactionId = string.Empty;
	public string purchaseAt    = string.Empty;
	
	public bool initSendData(string pdid, string rcpt, string trid)
	{
		setUrl(UtilityFunction.makeURL("game", "purchase/complete"));
		Hashtable formHash = new Hashtable();
		formHash.Add("pdid",pdid);
		formHash.Add("rcpt",rcpt);
		formHash.Add("trid",trid);
		formHash.Add("version","1.2.7");
		setFormData(formHash);
		return true;
	}
	
	public override bool reciveResultData(Hashtable reciveData)
	{
		// Unlike the billing completion response, no sequence_id is read here, and each of the
		// three keys must be present or .str throws.
		productId     = ((JSONObject)reciveData["product_id"]).str;
		transactionId = ((JSONObject)reciveData["transaction_id"]).str;
		purchaseAt    = ((JSONObject)reciveData["purchase_at"]).str;
		return true;
	}
}
