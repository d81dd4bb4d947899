/*
 * Checks whether an invite id exists on the server and makes the answer available through
 * InviteUserExists.
 */
using UnityEngine;
using System;
using System.Collections;

public class HttpConnectionScriptExistInvite : HttpConnectionScriptBase
{
	public bool _resultInviteExistFlg;
	
	public HttpConnectionScriptExistInvite()
	{
	}
	
	public bool InviteUserExists()
	{
	    return _resultInviteExistFlg;
	}
	
	public bool initSendData(string InviteUserId)
	{
    	setUrl(UtilityFunction.makeURL("game","make/existinviteid"));
    	
        Hashtable formHash = new Hashtable();
		formHash.Add("id", InviteUserId);
        setFormData(formHash);
		
        return true;
    }

    public override bool reciveResultData(Hashtable reciveData)
    {
    	// The flag is cleared first, so a missing exist_flg leaves it false and the method returns
    	// false; only the exact string "true" sets it.
    	_resultInviteExistFlg = false;
    	if(reciveData["exist_flg"] == null) return false;
		if(((JSONObject)reciveData["exist_flg"]).str.CompareTo("true") == 0)
			_resultInviteExistFlg = true;
		
        return true;
    }
}
