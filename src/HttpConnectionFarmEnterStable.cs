/*
 * Posts a horse id to the enter-stable endpoint and reads back an integer ret_code and the
 * extension_flag text unchanged.
 */
using System.Collections;

public class HttpConnectionFarmEnterStable : HttpConnectionScriptBase
{
	public int retCode;
	public string extensionFlag;
	public HttpConnectionFarmEnterStable()
	{
	}
	
	// リクエストデータ情報
	public bool initSendData(int horseId)
	{
		setUrl(UtilityFunction.makeURL("game", "farm/enterstable"));
		
		Hashtable formData = new Hashtable();
		formData.Add("horse_id", ""+horseId);
		setFormData(formData);
		return true;
	}
	
	// レスポンスデータ情報
	public override bool reciveResultData(Hashtable reciveData)
	{
		// ret_code must be integer text, or int.Parse throws.
		retCode = int.Parse(((JSONObject)reciveData[ "ret_code" ]).str);
		extensionFlag = ((JSONObject)reciveData[ "extension_flag" ]).str;
		return true;
	}
}
