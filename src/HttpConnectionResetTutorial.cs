/*
 * Posts only a dummy=0 field to the tutorial reset endpoint and ignores the reply's contents.
 */
using System.Collections;

public class HttpConnectionResetTutorial : HttpConnectionScriptBase
{
	public HttpConnectionResetTutorial()
	{
	}
	
	// リクエストデータ情報
	public bool initSendData()
	{
		setUrl(UtilityFunction.makeURL("game", "farm/resettutorial"));
		
		Hashtable formData = new Hashtable();
		formData.Add("dummy", "0");
		setFormData(formData);
		return true;
	}
	
	// レスポンスデータ情報
	public override bool reciveResultData(Hashtable reciveData)
	{
		return true;
	}
}
