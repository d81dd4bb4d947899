/*
 * Saves harness colors by posting three ints as strings to the change harness endpoint. menkoColor
 * goes under hood_color, and nothing from the response is stored.
 */
using UnityEngine;
using System.Collections;

public class HttpConnectionScriptChangeHarness : HttpConnectionScriptBase
{
    public bool initSendData(int menkoColor, int shadowRollColor, int bandageColor)
    {
        setUrl(UtilityFunction.makeURL("game","option/changeharness"));
		//form data
        Hashtable formHash = new Hashtable();
      	formHash.Add("hood_color","" + menkoColor);
      	formHash.Add("shadowroll_color", "" + shadowRollColor);
      	formHash.Add("bandage_color", "" + bandageColor);
      	setFormData(formHash);

        return true;
    }

    public override bool reciveResultData(Hashtable reciveData)
    {
        return true;
    }
}
