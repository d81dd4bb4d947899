/*
 * Posts a horse id to the retire check endpoint and reads growth_peak and error from the reply as
 * ints; either field must be integer text or parsing throws.
 */
using System.Collections;

public class HttpConnectionRetireCheck : HttpConnectionScriptBase
{
	public int growth_peak;
	public int error;
	public HttpConnectionRetireCheck()
	{
	}
	
	// リクエストデータ情報
	public bool initSendData(int horse_id)
	{
		setUrl(UtilityFunction.makeURL("game", "farm/retirecheck"));
		
		Hashtable formData = new Hashtable();
		formData.Add("horse_id", horse_id);
		setFormData(formData);
		return true;
	}
	
	// レスポンスデータ情報
	public override bool reciveResultData(Hashtable reciveData)
	{
		growth_peak = int.Parse(((JSONObject)reciveData["growth_peak"]).str);
		error       = int.Parse(((JSONObject)reciveData["error"]).str);
		return true;
	}
}
