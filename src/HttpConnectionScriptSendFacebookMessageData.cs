/*
 * Same request shape as the invite save, aimed at the message save endpoint. reciveResultData
 * reads message_num and message_hide where the invite version reads the invite fields.
 */
using System.Collections;

public class HttpConnectionScriptSendFacebookMessageData : HttpConnectionScriptBase
{
	public int connectionResult;
	public int resultType;
	public int messageNum;
	public string deleteList;
	public int sendRewardFlag;
	public int messageHide;
	
	public bool initSendData (string senderFacebookId, string facebookIds, string requestId)
	{
		setUrl(UtilityFunction.makeURL("game", "invite/savefacebookmessage"));
		
		Hashtable sendData = new Hashtable();
		sendData.Add("facebook_ids", facebookIds);
		sendData.Add("request_id", requestId);
		sendData.Add("sender_facebook_id", senderFacebookId);
		
		setFormData(sendData);
		
		return true;
	}
	
	public override bool reciveResultData (Hashtable reciveData)
	{
		// A missing reply key throws when .str is read. Non-integer text in any field other than
		// delete_list makes int.Parse throw.
		connectionResult = int.Parse(((JSONObject)reciveData["connection_result"]).str);
		resultType = int.Parse(((JSONObject)reciveData["result_type"]).str);
		messageNum = int.Parse(((JSONObject)reciveData["message_num"]).str);
		deleteList = ((JSONObject)reciveData["delete_list"]).str;
		sendRewardFlag = int.Parse(((JSONObject)reciveData["send_reward_flag"]).str);
		messageHide = int.Parse(((JSONObject)reciveData["message_hide"]).str);
		return true;
	}
}
