/*
 * Request that saves sent invites. initSendData sets the invite save endpoint and packs the sender
 * id, target ids and request id into the form. reciveResultData parses the reply fields into the
 * public results.
 */
using System.Collections;

public class HttpConnectionScriptSendFacebookInviteData : HttpConnectionScriptBase
{
	public int connectionResult;
	public int resultType;
	public int inviteNum;
	public string deleteList;
	public int sendRewardFlag;
	public int inviteHide;
	
	public bool initSendData (string senderFacebookId, string facebookIds, string requestId)
	{
		setUrl(UtilityFunction.makeURL("game", "invite/savefacebookinvite"));
		
		Hashtable sendData = new Hashtable();
		sendData.Add("facebook_ids", facebookIds);
		sendData.Add("request_id", requestId);
		sendData.Add("sender_facebook_id", senderFacebookId);
		
		setFormData(sendData);
		
		return true;
	}
	
	public override bool reciveResultData (Hashtable reciveData)
	{
		// Every key must be present: a missing one throws when .str is read. All fields except
		// delete_list must hold integer text for int.Parse.
		connectionResult = int.Parse(((JSONObject)reciveData["connection_result"]).str);
		resultType = int.Parse(((JSONObject)reciveData["result_type"]).str);
		inviteNum = int.Parse(((JSONObject)reciveData["invite_num"]).str);
		deleteList = ((JSONObject)reciveData["delete_list"]).str;
		sendRewardFlag = int.Parse(((JSONObject)reciveData["send_reward_flag"]).str);
		inviteHide = int.Parse(((JSONObject)reciveData["invite_hide"]).str);
		return true;
	}
}
