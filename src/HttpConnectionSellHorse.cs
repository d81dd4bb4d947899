/*
 * Posts a horse id, added as an int, to the sell endpoint; reciveResultData reads nothing and
 * returns true.
 */
using System.Collections;

public class HttpConnectionSellHorse : HttpConnectionScriptBase
{
	public HttpConnectionSellHorse()
	{
	}
	
	// リクエストデータ情報
	public bool initSendData(int horse_id)
	{
		setUrl(UtilityFunction.makeURL("game", "farm/sellhorse"));
		
		Hashtable formData = new Hashtable();
		formData.Add("horse_id", horse_id);
		setFormData(formData);
		return true;
	}
	
	// レスポンスデータ情報
	public override bool reciveResultData(Hashtable reciveData)
	{
		return true;
	}
}
