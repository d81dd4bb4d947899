using System.Collections;

/// <summary>
/// Reads options, but the reply is ignored, so zaltevikIdResultCode always stays 0.
/// </summary>
public class HttpConnectionFarmOptionAccess : HttpConnectionScriptBase
{
	private int zaltevikIdResultCode;
	
	public HttpConnectionFarmOptionAccess()
	{
	}
	
	// リクエストデータ情報
	public bool initSendData()
	{
		setUrl(UtilityFunction.makeURL("game", "farm/optionread"));
		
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
	
	public int getZaltevikIdResultCode()
	{
		return zaltevikIdResultCode;
	}
}
