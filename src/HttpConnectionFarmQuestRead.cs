/*
 * Posts a quest_id as decimal text to the quest read endpoint and accepts any reply without
 * reading fields.
 */
using System.Collections;

public class HttpConnectionFarmQuestRead : HttpConnectionScriptBase
{
	public HttpConnectionFarmQuestRead()
	{
	}
	
	// リクエストデータ情報
	public bool initSendData(int questId)
	{
		setUrl(UtilityFunction.makeURL("game", "farm/questread"));
		
		Hashtable formData = new Hashtable();
		formData.Add("quest_id", ""+questId);
		setFormData(formData);
		return true;
	}
	
	// レスポンスデータ情報
	public override bool reciveResultData(Hashtable reciveData)
	{
		return true;
	}
}
