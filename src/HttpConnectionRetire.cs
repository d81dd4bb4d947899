/*
 * Posts a horse id to the retire endpoint and keeps the reply's error field as an int.
 */
using System.Collections;

public class HttpConnectionRetire : HttpConnectionScriptBase
{
	public int error;
	public HttpConnectionRetire()
	{
	}
	
	// リクエストデータ情報
	public bool initSendData(int horse_id)
	{
		setUrl(UtilityFunction.makeURL("game", "farm/retire"));
		
		Hashtable formData = new Hashtable();
		// The id is stored as an int; SendStart turns it into text with ToString.
		formData.Add("horse_id", horse_id);
		setFormData(formData);
		return true;
	}
	
	// レスポンスデータ情報
	public override bool reciveResultData(Hashtable reciveData)
	{
		error = int.Parse(((JSONObject)reciveData["error"]).str);
		return true;
	}
}
