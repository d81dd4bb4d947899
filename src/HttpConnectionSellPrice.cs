/*
 * Posts a horse id to the sell price endpoint and parses the reply's price field into an int.
 */
using System.Collections;

public class HttpConnectionSellPrice : HttpConnectionScriptBase
{
	public int price;
	public HttpConnectionSellPrice()
	{
	}
	
	// リクエストデータ情報
	public bool initSendData(int horse_id)
	{
		setUrl(UtilityFunction.makeURL("game", "farm/getsellprice"));
		
		Hashtable formData = new Hashtable();
		formData.Add("horse_id", horse_id);
		setFormData(formData);
		return true;
	}
	
	// レスポンスデータ情報
	public override bool reciveResultData(Hashtable reciveData)
	{
		price = int.Parse(((JSONObject)reciveData["price"]).str);
		return true;
	}
}
