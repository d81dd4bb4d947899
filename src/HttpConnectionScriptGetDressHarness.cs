/*
 * Fetches the saved uniform and harness settings for a type and stores all six returned values as
 * strings, which stay null until a response is parsed.
 */
using UnityEngine;
using System.Collections;

public class HttpConnectionScriptGetDressHarness : HttpConnectionScriptBase
{
    public string uniformType = null;
    public string uniformColor = null;
    public string uniformPatternColor = null;
	
	public string hoodColor = null;
	public string shadowrollColor = null;
	public string bandageColor = null;

    public bool initSendData(int type)
    {
        setUrl(UtilityFunction.makeURL("game","option/getdressharness"));
        
		//form data
        Hashtable formHash = new Hashtable();
 		formHash.Add("type","" + type);
 		setFormData(formHash);
        return true;
    }

    public override bool reciveResultData(Hashtable reciveData)
    {
        // Values are kept as strings and never parsed, so a non-numeric value does not throw here,
        // but a missing key still does when .str is read.
        uniformType = ((JSONObject)reciveData["uniform_type"]).str;
        uniformColor = ((JSONObject)reciveData["uniform_color"]).str;
        uniformPatternColor = ((JSONObject)reciveData["uniform_pattern_color"]).str;
		hoodColor = ((JSONObject)reciveData["hood_color"]).str;
		shadowrollColor = ((JSONObject)reciveData["shadowroll_color"]).str;
		bandageColor = ((JSONObject)reciveData["bandage_color"]).str;
        return true;
    }
}
