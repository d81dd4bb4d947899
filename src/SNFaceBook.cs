using UnityEngine;

/// <summary>
/// Facebook button of the SNS menu; SNManager hands it the type (SNManager.SN_*) and the
/// invitation code and message to post, as it does to SNTwitter.
/// </summary>
public class SNFaceBook : MonoBehaviour {
	public int type;

	public string invitationCode = "-1";
	public string postMessage = string.Empty;
}
