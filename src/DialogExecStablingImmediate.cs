/*
 * Shows a confirmation dialog for one horse and its medal count, then, on OK, sends an
 * immediate-stabling request to the server and reacts to the return code. A caller opens it
 * through start, which passes the values from a Hashtable and fills the labels. The phase field
 * decides what the OK and Cancel buttons do at each step. Every exit goes through end, which
 * notifies the parent's LayerFarmStableStatus and destroys the dialog. Start and OnDestroy raise
 * and lower a shared touch-guard counter in step.
 */
using System;
using System.Collections;
using UnityEngine;

public class DialogExecStablingImmediate : MonoBehaviour
{
	/// <summary>
	/// If a child with the clone's name already exists under obj, that child is returned and info
	/// is not read. info must hold horseId, stablingType and medal as boxed int, and horseName as
	/// string; the unboxing casts throw on any other type or a missing key.
	/// </summary>
	public static GameObject start(GameObject obj, float z, Hashtable info)
	{
		Transform transform = obj.transform.FindChild("CommonDialogExecStablingImmediate(Clone)");
		if (transform != null)
		{
			return transform.gameObject;
		}
		// Instantiate runs Awake at once on an active prefab, so the anchors are set before
		// setDlgExec reads them below; Start only runs later.
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("prefabs/Common/CommonDialogExecStablingImmediate"));
		gameObject.transform.parent = obj.transform;
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		// z places the dialog in depth relative to obj, while x and y stay centred on the parent.
		gameObject.transform.localPosition = new Vector3(0f, 0f, z);
		DialogExecStablingImmediate component = gameObject.GetComponent<DialogExecStablingImmediate>();
		component.parentObj = obj;
		component.horseId = (int)info["horseId"];
		component.stablingType = (int)info["stablingType"];
		component.medal = (int)info["medal"];
		component.horseName = (string)info["horseName"];
		component.setDlgExec();
		return gameObject;
	}

	private void Awake()
	{
		this.panelAnchorUp = base.transform.FindChild("Anchor(Up)").gameObject;
		this.panelAnchorBottom = base.transform.FindChild("Anchor(Bottom)").gameObject;
	}

	private void Start()
	{
		// Paired with the decrement in OnDestroy, so the count stays balanced only if both run.
		DataManager.Instance.touchGuardCount++;
		ResolutionSupport.entryAnchorUp(this.panelAnchorUp);
		ResolutionSupport.entryAnchorBottom(this.panelAnchorBottom);
	}

	private void Update()
	{
	}

	/// <summary>
	/// Every closing path calls this, so the parent must carry a LayerFarmStableStatus component,
	/// or GetComponent returns null and the call throws.
	/// </summary>
	private void end()
	{
		LayerFarmStableStatus component = this.parentObj.GetComponent<LayerFarmStableStatus>();
		component.sendNextWeek(0);
		component.clearEventFlag();
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void OnDestroy()
	{
		DataManager.Instance.touchGuardCount--;
		ResolutionSupport.clearAnchorUp(this.panelAnchorUp);
		ResolutionSupport.clearAnchorBottom(this.panelAnchorBottom);
	}

	/// <summary>
	/// Called once from start and puts the dialog in EXEC, where OK sends the request. Example:
	/// medal 5 shows "5" followed by Localiz.str[21].
	/// </summary>
	private void setDlgExec()
	{
		UILabel uILabel = null;
		this.showComment(false);
		uILabel = this.panelAnchorUp.transform.FindChild("Panel/Label1").gameObject.GetComponent<UILabel>();
		uILabel.text = this.horseName + Localiz.str[812];
		uILabel = this.panelAnchorUp.transform.FindChild("Panel/Label3L").gameObject.GetComponent<UILabel>();
		uILabel.text = this.medal + Localiz.str[21];
		this.phase = DialogExecStablingImmediate.PHASE.EXEC;
	}

	/// <summary>
	/// Turns the two-button layout into one centred OK button. Cancel is destroyed and OK moves to
	/// x 0. After this, pushButtonCancel has no SUCCESS case, so only OK closes the dialog.
	/// </summary>
	private void setDlgSuccess()
	{
		GameObject gameObject = this.panelAnchorUp.transform.FindChild("Panel/Button(Cancel)").gameObject;
		UnityEngine.Object.Destroy(gameObject);
		gameObject = this.panelAnchorUp.transform.FindChild("Panel/Button(OK)").gameObject;
		gameObject.transform.localPosition = new Vector3(0f, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
		GameObject gameObject2 = gameObject.transform.FindChild("Background").gameObject;
		NGUISupport.changeSpriteImage(gameObject2, "CommonButton195_98Green");
		UILabel component = gameObject.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
		component.text = "OK";
		gameObject = this.panelAnchorUp.transform.FindChild("Panel/Label3").gameObject;
		if (gameObject)
		{
			gameObject.SetActive(false);
		}
		gameObject = this.panelAnchorUp.transform.FindChild("Panel/Label3L").gameObject;
		if (gameObject)
		{
			gameObject.SetActive(false);
		}
		gameObject = this.panelAnchorUp.transform.FindChild("Panel/Sprite (Icon)").gameObject;
		if (gameObject)
		{
			gameObject.SetActive(false);
		}
		gameObject = this.panelAnchorUp.transform.FindChild("Panel/Label1").gameObject;
		if (gameObject)
		{
			component = gameObject.GetComponent<UILabel>();
			if (component)
			{
				gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
				component.text = this.horseName + Localiz.str[814];
			}
		}
		// In SUCCESS, pushButtonOK calls end.
		this.phase = DialogExecStablingImmediate.PHASE.SUCCESS;
	}

	private void setDlgCancel()
	{
		this.phase = DialogExecStablingImmediate.PHASE.CANCEL;
	}

	private void setComment(string str)
	{
		UILabel uILabel = this.panelAnchorUp.transform.FindChild("CommentWindow/Label(Comment)").gameObject.GetComponent<UILabel>();
		uILabel.text = str;
	}

	private void showComment(bool f)
	{
		GameObject gameObject = this.panelAnchorUp.transform.FindChild("CommentWindow").gameObject;
		if (gameObject)
		{
			gameObject.SetActive(f);
		}
	}

	/// <summary>
	/// In SUCCESS, CANCEL or NONE, Cancel does nothing.
	/// </summary>
	private void pushButtonCancel()
	{
		switch (this.phase)
		{
		case DialogExecStablingImmediate.PHASE.EXEC:
		case DialogExecStablingImmediate.PHASE.LACK_DMEDAL:
		case DialogExecStablingImmediate.PHASE.OVER:
			this.end();
			break;
		}
	}

	private void pushButtonOK()
	{
		switch (this.phase)
		{
		// The request stays in EXEC until recvExec runs. Pressing OK again before the reply starts
		// a second request.
		case DialogExecStablingImmediate.PHASE.EXEC:
		{
			HttpConnectionFarmGetExecStablingImmediate httpConnectionFarmGetExecStablingImmediate = new HttpConnectionFarmGetExecStablingImmediate();
			httpConnectionFarmGetExecStablingImmediate.initSendData(this.stablingType, this.horseId);
			HttpConnection.CallBack callBack = new HttpConnection.CallBack(this.recvExec);
			LayerConnection.ConnectionStart(httpConnectionFarmGetExecStablingImmediate, callBack);
			break;
		}
		case DialogExecStablingImmediate.PHASE.LACK_DMEDAL:
			break;
		case DialogExecStablingImmediate.PHASE.SUCCESS:
			this.end();
			break;
		case DialogExecStablingImmediate.PHASE.CANCEL:
			this.end();
			break;
		case DialogExecStablingImmediate.PHASE.OVER:
			this.end();
			break;
		}
	}

	/// <summary>
	/// Return code 1 shows the success layout. Codes 2 and 3 open a nested OK_NG dialog under this
	/// one and keep this dialog open. Any other code closes the dialog at once.
	/// </summary>
	private void recvExec(HttpConnectionScriptBase script)
	{
		HttpConnectionFarmGetExecStablingImmediate httpConnectionFarmGetExecStablingImmediate = (HttpConnectionFarmGetExecStablingImmediate)script;
		if (httpConnectionFarmGetExecStablingImmediate.returnCode == 1)
		{
			this.setDlgSuccess();
			return;
		}
		if (httpConnectionFarmGetExecStablingImmediate.returnCode == 2)
		{
			string text = Localiz.str[24];
			// The string names callBackBuyMedal below, so keep the two in step if either is
			// renamed.
			Dialog.start(base.gameObject, -300f, Dialog.STYLE.OK_NG, text, "callBackBuyMedal", null);
			return;
		}
		if (httpConnectionFarmGetExecStablingImmediate.returnCode == 3)
		{
			string text = Localiz.str[813];
			// The string names callBackExtension below, so keep the two in step if either is
			// renamed.
			Dialog.start(base.gameObject, -300f, Dialog.STYLE.OK_NG, text, "callBackExtension", null);
			return;
		}
		this.end();
	}

	/// <summary>
	/// OK opens the web view on the payment page and leaves this dialog open in the EXEC phase. Any
	/// other button closes the dialog through end.
	/// </summary>
	private void callBackBuyMedal(Dialog.BUTTON type)
	{
		if (type == Dialog.BUTTON.OK)
		{
			DataManager.Instance.webView.titlName = Localiz.str[25];
			DataManager.Instance.webView.apps = "web";
			DataManager.Instance.webView.page = "payment/index";
			DataManager.Instance.webView.buttonClose = true;
			DataManager.Instance.webView.buttonBack = true;
			// The current scene is disabled before the web view scene is pushed on top of it.
			SceneManager.Instance.disable();
			SceneManager.Instance.push("sceneWebView");
			return;
		}
		this.end();
	}

	/// <summary>
	/// Same as callBackBuyMedal, but it opens the stable extension page.
	/// </summary>
	private void callBackExtension(Dialog.BUTTON type)
	{
		if (type == Dialog.BUTTON.OK)
		{
			DataManager.Instance.webView.titlName = Localiz.str[32];
			DataManager.Instance.webView.apps = "web";
			DataManager.Instance.webView.page = "extension/stable";
			DataManager.Instance.webView.buttonClose = true;
			DataManager.Instance.webView.buttonBack = true;
			SceneManager.Instance.disable();
			SceneManager.Instance.push("sceneWebView");
			return;
		}
		this.end();
	}

	/// <summary>
	/// Opens the web view with its close and back buttons turned off, then moves to CANCEL, so the
	/// next OK press calls end.
	/// </summary>
	private void execStablingImmediate()
	{
		DataManager.Instance.webView.titlName = Localiz.str[32];
		DataManager.Instance.webView.apps = "web";
		DataManager.Instance.webView.page = "farm/getexecstablingimmeidate";
		DataManager.Instance.webView.buttonClose = false;
		DataManager.Instance.webView.buttonBack = false;
		SceneManager.Instance.disable();
		SceneManager.Instance.push("sceneWebView");
		this.setDlgCancel();
	}

	/// <summary>
	/// Uses the same single-OK layout as setDlgSuccess but keeps the labels and icon. It moves to
	/// OVER, where both OK and Cancel end the dialog.
	/// </summary>
	private void setDlgOver()
	{
		GameObject gameObject = this.panelAnchorUp.transform.FindChild("Panel/Button(Cancel)").gameObject;
		UnityEngine.Object.Destroy(gameObject);
		gameObject = this.panelAnchorUp.transform.FindChild("Panel/Button(OK)").gameObject;
		gameObject.transform.localPosition = new Vector3(0f, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
		GameObject gameObject2 = gameObject.transform.FindChild("Background").gameObject;
		NGUISupport.changeSpriteImage(gameObject2, "CommonButton195_98Green");
		UILabel component = gameObject.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
		component.text = "OK";
		this.phase = DialogExecStablingImmediate.PHASE.OVER;
	}

	private GameObject parentObj;

	/// <summary>
	/// Starts at NONE, the enum's zero value, until setDlgExec runs. In NONE, neither button does
	/// anything.
	/// </summary>
	private DialogExecStablingImmediate.PHASE phase;

	private GameObject medalObj;

	private GameObject panelAnchorUp;

	private GameObject panelAnchorBottom;

	private string sizeStr = string.Empty;

	private int horseId = -1;

	private int stablingType = -1;

	private int medal = -1;

	private string horseName = string.Empty;

	private enum PHASE
	{
		NONE,
		EXEC,
		LACK_DMEDAL,
		SUCCESS,
		CANCEL,
		OVER
	}
}
