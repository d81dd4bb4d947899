/*
 * Posts an invite id, app version and platform id to the title endpoint and records two yes-or-no
 * answers from the reply. Callers read them through isAttached and isAppleCheck.
 */
using System.Collections;

/*
- - - - - - - - - - - - - - - --  - - - - - - - - - - - - - - - -
zaltevik_id引き継ぎチェックモード	
*/
public class HttpConnectionZaltevikIdConfirm : HttpConnectionScriptBase
{
	private bool atacched = false;//ID登録フラグ
	private bool appleCheckFlag = false;
	private string inviteId = string.Empty;
	
	
	/**
	初期データ送信
	*/
	public void initSendData(string i_inviteId, string i_appVersion, int i_platformId)
	{
		setUrl(UtilityFunction.makeURL("game", "ateamid_title/index"));
		
		Hashtable formData = new Hashtable();
		formData.Add("invite_id", i_inviteId);
		formData.Add("app_version", i_appVersion);
		// platform_id is stored as an int and becomes text only when SendStart builds the body.
		formData.Add("platform_id", i_platformId);
		setFormData(formData);
	}
	
	/*
	復号成功後に実行される
	*/
	public override bool reciveResultData(Hashtable reciveData)
	{	
		// Each flag becomes true only on exactly "1" and is never set back to false here, so once
		// true it stays true for the rest of the instance's life. A null reply leaves both flags
		// unchanged.
		if(reciveData != null) {
			// ID登録されているかどうか
			if(((JSONObject)reciveData["zaltevik_id_attached"]).str =="1") {
				atacched = true;
			}
			
			// アプリ承認されているかどうか
			if(((JSONObject)reciveData["apple_check_flag"]).str =="1") {
				appleCheckFlag = true;
			}
		}
		return true;
	}
	
	/**
	ID登録されているかどうか
	*/
	public bool isAttached()
	{
		return atacched;
	}
	
	/**
	アプリが承認日かどうか
	*/
	public bool isAppleCheck()
	{
		return appleCheckFlag;
	}
}
