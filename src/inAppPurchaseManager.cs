// Billing stand-in: the store answers every purchase unpaid; only a test's own call to setPaid(true) makes it answer paid.
using UnityEngine;

/// <summary>
/// Store purchase front for the shop pages. A page calls purchase through the web view's bridge
/// ("inapp") with {"lc", "pdid"}: billing/request opens the order, then the store is asked to pay.
/// A paid order is closed with billing/complete and the page reloaded; an unpaid one grants nothing.
/// </summary>
public class inAppPurchaseManager : MonoBehaviour
{
	private static inAppPurchaseManager _Instance;
	private webView webview;
	private bool paid;
	private string productId;

	/// <summary>
	/// Creates a host object on first use, under "Managers" if that object exists.
	/// </summary>
	public static inAppPurchaseManager Instance {
		get {
			if (_Instance == null) {
				GameObject container = new GameObject();
				container.name = "singleton inAppPurchaseManager";
				_Instance = container.AddComponent<inAppPurchaseManager>();
				GameObject o = GameObject.Find("Managers");
				if (o != null) {
					container.transform.parent = o.transform;
				}
				DontDestroyOnLoad(container);
			}
			return _Instance;
		}
	}

	public void setWebview(webView view)
	{
		webview = view;
	}

	/// <summary>
	/// Only a test calls this; the store then answers paid.
	/// </summary>
	public void setPaid(bool flag)
	{
		paid = flag;
	}

	public void purchase(string values)
	{
		JSONObject json = new JSONObject(values);
		productId = json.GetField("pdid").str;
		HttpConnectionBillingRequest script = new HttpConnectionBillingRequest();
		script.initSendData(json.GetField("lc").str, productId);
		LayerConnection.ConnectionStart(script, recvBillingRequest);
	}

	private void recvBillingRequest(HttpConnectionScriptBase script)
	{
		if (!paid) {
			Debug.Log("inAppPurchaseManager: the store answered unpaid");
			return;
		}
		HttpConnectionBillingRequest request = (HttpConnectionBillingRequest)script;
		JSONObject signedData = new JSONObject(JSONObject.Type.OBJECT);
		signedData.AddField("orderId", request.sequenceId);
		signedData.AddField("productId", productId);
		signedData.AddField("quantity", request.quantity);
		HttpConnectionBillingComplete complete = new HttpConnectionBillingComplete();
		complete.initSendData(signedData.print(), string.Empty);
		LayerConnection.ConnectionStart(complete, recvBillingComplete);
	}

	private void recvBillingComplete(HttpConnectionScriptBase script)
	{
		if (webview != null) {
			webview.forceReload();
		}
	}
}
