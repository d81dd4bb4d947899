/*
 * Posts an md5 string to the asset bundle list endpoint and keeps the list string and three flags
 * from the reply. Each flag (clear, flag, md5check) is true only when its reply field is exactly
 * "1"; any other value leaves it false.
 */
using System.Collections;

public class HttpConnectAssetBundleList : HttpConnectionScriptBase
{
	public string resultString;
	public string listString;
	public bool clearFlag;
	public bool appleCheckFlag;
	public bool md5checkFlag;
	
	public bool initSendData(string md5String)
	{
		setUrl(UtilityFunction.makeURL("game", "init/getassetbundlelist"));
		
		Hashtable formData = new Hashtable();
		formData.Add("md5", md5String);
		setFormData(formData);
		
		return true;
	}
	
	
	public override bool reciveResultData(Hashtable reciveData)
	{	
		// resultString is always set to "noName" here.
		resultString = "noName";
		listString = ((JSONObject)reciveData[ "list" ]).str;
		
		clearFlag = false;
		string clearString = ((JSONObject)reciveData[ "clear" ]).str;
		if (clearString == "1") {
			clearFlag = true;
		}
		
		appleCheckFlag = false;
		string appleCheckString = ((JSONObject)reciveData[ "flag" ]).str;
		if (appleCheckString == "1") {
			appleCheckFlag = true;
		}
		
		md5checkFlag = false;
		string md5checkString = ((JSONObject)reciveData[ "md5check" ]).str;
		if (md5checkString == "1") {
			md5checkFlag = true;
		}
		
		return true;
	}
	
}
