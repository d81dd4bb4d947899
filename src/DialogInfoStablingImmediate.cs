/*
 * Shows a confirmation dialog for one horse. OK sends a stabling request for horseId, while Cancel
 * or the Android back key closes the dialog. close shrinks the Panel to zero over 0.25 s; when the
 * tween ends, the dialog calls next() on the target's LayerBorn and destroys itself.
 */
using UnityEngine;

public class DialogInfoStablingImmediate : MonoBehaviour
{
	public enum BUTTON
	{
		OK,
		NG,
	}

	GameObject target = null;
	GameObject panelAnchorUp = null;
	GameObject commentObj;
	/// <summary>
	/// With 0, a finished tween starts a 0.1 s scale back to 1 and sets 1; close sets 2, which
	/// makes the next finish end the dialog.
	/// </summary>
	int scaleFlag;
	/// <summary>
	/// Frames left before input is accepted; Update counts it down by one each frame.
	/// </summary>
	int touchIgnoreTime = 0;
	bool sendFlag = false;

	int horseId;
	HorseBase.STATUS horseStatus;

	GameObject itemAtlasObj;

	/// <summary>
	/// Returns an existing dialog under obj if there is one; obj becomes target and must carry
	/// LayerBorn, since closing calls next on it.
	/// </summary>
	public static GameObject start(GameObject obj, float z, int horseId, HorseBase.STATUS status)
	{
		Transform tr = obj.transform.FindChild("CommonDialogInfoStablingImmediate(Clone)");
		if (tr != null) {
			return tr.gameObject;
		}

		GameObject target = obj;

		GameObject dlg = (GameObject)Instantiate(Resources.Load ("prefabs/Common/CommonDialogInfoStablingImmediate"));
		dlg.transform.parent = obj.transform;
		dlg.transform.localScale = new Vector3(1, 1, 1);
		dlg.transform.localPosition = new Vector3(0, 0, z);
		DialogInfoStablingImmediate dialog = dlg.GetComponent<DialogInfoStablingImmediate>();
		dialog.target = target;
		dialog.horseId = horseId;
		dialog.horseStatus = status;
		return dlg;
	}
	
	void Awake ()
	{
		scaleFlag = 0;
		panelAnchorUp = transform.FindChild("Anchor(Up)").gameObject;
	}

	void Start ()
	{
		DataManager.Instance.touchGuardCount++;
		// Blocks input for the first 5 frames after the dialog appears.
		touchIgnoreTime = 5;
		sendFlag = false;
		
		ResolutionSupport.entryAnchorUp(panelAnchorUp);
	}

	void OnDestroy()
	{
		DataManager.Instance.touchGuardCount--;
		
		ResolutionSupport.clearAnchorUp(panelAnchorUp);
	}

	void Update () {
		if (touchIgnoreTime > 0) {
			touchIgnoreTime--;
		}
		// The back key acts as Cancel on Android only, and only once the lockout has ended and no
		// loading layer is showing.
		if (Application.platform == RuntimePlatform.Android) {
			if (touchIgnoreTime == 0 && sendFlag == false &&
			    SceneManager.Instance.hasLayerNowLoading() == false) {
				if (Input.GetKeyUp(KeyCode.Escape)) {
					pushButtonNG ();
				}
			}
		}
	}

	// OK
	public void pushButtonOK()
	{
		if (touchIgnoreTime == 0 && sendFlag == false) {
			// The 60-frame lockout stops a quick second tap from sending the request again.
			touchIgnoreTime = 60;
			SoundManager.playSe (SoundManager.SE.OK);
			HttpConnectionFarmInfoStablingImmediate script = new HttpConnectionFarmInfoStablingImmediate ();
			script.initSendData (horseId);
			HttpConnection.CallBack cs = new HttpConnection.CallBack (recvInfoStablingImmediate);
			LayerConnection.ConnectionStart (script, cs);
		}
	}

	// キャンセル
	public void pushButtonNG()
	{
		if (touchIgnoreTime == 0 && sendFlag == false) {
			touchIgnoreTime = 60;
			SoundManager.playSe (SoundManager.SE.OK);
			close ();
		}
	}
	
	// 終わり
	public void close()
	{
		GameObject obj = gameObject.transform.FindChild("Panel").gameObject;
		TweenScale ts = TweenScale.Begin(obj, 0.25f, new Vector3(0,0,0));
		ts.eventReceiver = gameObject;
		ts.callWhenFinished = "tweenScaleFinish";
		// Marks closing so tweenScaleFinish destroys the dialog instead of bouncing it.
		scaleFlag = 2;
	}
	
	public void tweenScaleFinish(TweenScale scale)
	{
		if (scaleFlag == 0) {
			TweenScale.Begin(scale.gameObject, 0.1f, new Vector3(1, 1, 1));
			scaleFlag = 1;
		} 
		if (scaleFlag == 2) {
			if (target) {
				target.GetComponent<LayerBorn>().next ();
			}
			Destroy(gameObject);
		}
	}
	
	void recvInfoStablingImmediate(HttpConnectionScriptBase script)
	{
		HttpConnectionFarmInfoStablingImmediate s = (HttpConnectionFarmInfoStablingImmediate)script;
		// The reply's contents are not read; any reply closes the dialog.
		close ();
	}
}
