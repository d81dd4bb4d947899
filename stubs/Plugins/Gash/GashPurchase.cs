// Stands in for the Gash payment plugin: the payment answers unpaid (OnGashPurchaseFail) to the named object, unless a test has set paidReply.
using UnityEngine;

public class GashPurchase {
	// Set only by a test: the JSON the payment answers with through OnGashPurchaseSuccess.
	public static string paidReply;

	public static void GashPaymentWebView(string objectName, string inviteId) {
		GameObject obj = GameObject.Find(objectName);
		if(obj == null) return;
		if(paidReply != null) obj.SendMessage("OnGashPurchaseSuccess", paidReply);
		else obj.SendMessage("OnGashPurchaseFail", "{\"state\":\"0\"}");
	}
}
