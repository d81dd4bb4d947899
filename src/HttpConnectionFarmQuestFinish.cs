/*
 * Posts a quest_id as decimal text to the quest finish endpoint; the reply is accepted without any
 * field being read.
 */
using System.Collections;

public class HttpConnectionFarmQuestFinish : HttpConnectionScriptBase
{
	public HttpConnectionFarmQuestFinish()
	{
	}
	
	// リクエストデータ情報
	public bool initSendData(int questId)
	{
		setUrl(UtilityFunction.makeURL("game", "farm/questfinish"));
		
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
