/*
 * Requests web view settings with a single dummy=0 form field, then keeps the title, apps and page
 * strings and two button flags from the reply.
 */
using System;
using System.Collections;

public class HttpConnectionGetWebViewUrl : HttpConnectionScriptBase
{
	public string titleName;
	public string apps;
	public string page;
	public bool btnClose;
	public bool btnBack;
	
	public HttpConnectionGetWebViewUrl()
	{
	}
	
	// リクエストデータ情報
	public bool initSendData()
	{
		setUrl(UtilityFunction.makeURL("game", "farm/getwebviewurl"));
		
		Hashtable formData = new Hashtable();
		formData.Add("dummy", "0");
		setFormData(formData);
		return true;
	}
	
	// レスポンスデータ情報
	public override bool reciveResultData(Hashtable reciveData)
	{
		// The title is taken from the reply key titl_name.
		titleName = ((JSONObject)reciveData["titl_name"]).str;
		apps      = ((JSONObject)reciveData["apps"]).str;
		page      = ((JSONObject)reciveData["page"]).str;
		btnClose  = false;
		// Each button flag is true only when its field equals "1"; any other value leaves it
		// false.
		if (((JSONObject)reciveData["btn_close"]).str.CompareTo("1")==0) {
			btnClose  = true;
		}
		btnBack  = false;
		if (((JSONObject)reciveData["btn_back"]).str.CompareTo("1")==0) {
			btnBack  = true;
		}
		return true;
	}
}
