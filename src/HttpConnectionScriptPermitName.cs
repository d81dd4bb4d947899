/*
 * Asks the name permit endpoint whether a name is allowed and makes the answer available through
 * PersonsName.
 */
using UnityEngine;
using System;
using System.Collections;

public class HttpConnectionScriptPermitName : HttpConnectionScriptBase
{
	public bool _resultInvitePermitFlg;
	
	public HttpConnectionScriptPermitName()
	{
	}
	
	public bool PersonsName()
	{
	    return _resultInvitePermitFlg;
	}
	
	public bool initSendData(string name)
	{
    	setUrl(UtilityFunction.makeURL("game","make/permitname"));
    	
        Hashtable formHash = new Hashtable();
		formHash.Add("name", name);
        setFormData(formHash);
		
        return true;
    }

    public override bool reciveResultData(Hashtable reciveData)
    {
    	// The flag is reset before checking, so a missing permit_flg gives false from both the
    	// flag and this method; any text other than exactly "true" also leaves it false.
    	_resultInvitePermitFlg = false;
    	if(reciveData["permit_flg"] == null) return false;
		if(((JSONObject)reciveData["permit_flg"]).str.CompareTo("true") == 0)
			_resultInvitePermitFlg = true;
		
        return true;
    }
}
