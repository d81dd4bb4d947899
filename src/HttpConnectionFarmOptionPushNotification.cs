/*
 * Posts an integer flag, sent as decimal text, to the push notification option endpoint; no reply
 * field is read, so reciveResultData just returns true.
 */
using System.Collections;

public class HttpConnectionFarmOptionPushNotification : HttpConnectionScriptBase
{
	public HttpConnectionFarmOptionPushNotification()
	{
	}
	
	// リクエストデータ情報
	public bool initSendData(int flag)
	{
		setUrl(UtilityFunction.makeURL("game", "farm/optionpushnotification"));
		
		Hashtable formData = new Hashtable();
		formData.Add("flag", ""+flag);
		setFormData(formData);
		return true;
	}
	
	// レスポンスデータ情報
	public override bool reciveResultData(Hashtable reciveData)
	{
		return true;
	}
}
