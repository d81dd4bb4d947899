/*
 * Posts the tutorial step as decimal text to the save endpoint; the reply is accepted without any
 * field being read.
 */
using System.Collections;

public class HttpConnectionSaveTutorial : HttpConnectionScriptBase
{
	public HttpConnectionSaveTutorial()
	{
	}
	
	// リクエストデータ情報
	public bool initSendData(int step)
	{
		setUrl(UtilityFunction.makeURL("game", "farm/savetutorial"));
		
		Hashtable formData = new Hashtable();
		formData.Add("step", ""+step);
		setFormData(formData);
		return true;
	}
	
	// レスポンスデータ情報
	public override bool reciveResultData(Hashtable reciveData)
	{
		return true;
	}
}
