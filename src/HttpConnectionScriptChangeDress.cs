/*
 * Saves a uniform design, color and pattern color by posting them as strings to the change dress
 * endpoint. design is sent under uniform_type, and the response is not read.
 */
using UnityEngine;
using System.Collections;

public class HttpConnectionScriptChangeDress : HttpConnectionScriptBase
{
    public bool initSendData(int design, int color, int patternColor)
    {
        setUrl(UtilityFunction.makeURL("game","option/changedress"));
		//form data
        Hashtable formHash = new Hashtable();
      	formHash.Add("uniform_type","" + design);
      	formHash.Add("uniform_color", "" + color);
      	formHash.Add("uniform_pattern_color", "" + patternColor);
      	setFormData(formHash);

        return true;
    }

    public override bool reciveResultData(Hashtable reciveData)
    {
        return true;
    }
}
