/*
 * Runs a modal dialog that offers to extend a farm or a stable, moving through phases as the
 * player presses its two buttons and as the server answers. start builds the dialog under a parent
 * that must carry LayerFarmStableStatus, copies the counts from the info table and shows the
 * continue view. Each setDlg method then rewrites labels, sprites and buttons in place and records
 * the new phase. pushButtonOK and pushButtonCancel branch on that phase: they either send a
 * continue request, whose return code recvContinue maps to the next view, or open a web view. The
 * touch guard counter and the resolution anchors are registered in Start and released in
 * OnDestroy.
 */
using UnityEngine;
using System.Collections;

public class DialogHomeExtension : MonoBehaviour
{
	/// <summary>
	/// type selects the farm (1) or stable (2) layout; any other value skips both setup branches,
	/// so sizeStr and the icon names stay empty.
	/// </summary>
	public const int TYPE_FARM = 1;
	public const int TYPE_STABLE = 2;
	GameObject		parentObj;
	/// <summary>
	/// Phase of the view now shown; both button handlers switch on it, and a phase with no case
	/// makes a press do nothing.
	/// </summary>
	PHASE			phase;
	/// <summary>
	/// Size text set by the setupExtend...Strings methods for levels 2 to 4 and prefixed to the
	/// comment and OK label; it stays empty for any other level.
	/// </summary>
	string			sizeStr = string.Empty;
	/// <summary>
	/// Medal sprite, created either on this dialog's panel (stable continue view) or on the
	/// secretary dialog's panel.
	/// </summary>
	GameObject		medalObj;
	GameObject		panelAnchorUp;
	GameObject		panelAnchorBottom;
	int				type = 0;
	int				lv = 0;
	int				shell = -1;
	int				medal = -1;
	int				year = 0;
	/// <summary>
	/// nowCount/nowMax fill row 1; the 2-suffixed trio fills row 2, which only the farm layout
	/// keeps; the cancelMax values replace the maxima on the right side in the cancel and over
	/// views.
	/// </summary>
	int				nowCount = 0;
	int				nowMax = 0;
	int				cancelMax = 0;
	int				nowCount2 = 0;
	int				nowMax2 = 0;
	int				cancelMax2 = 0;

	enum PHASE
	{
		NONE,
		CONTINUE,
		SECRETARY_ASK,
		SUCCESS,
		CANCEL,
		OVER,
	}
	
	/// <summary>
	/// Returns the existing dialog if one is already a child of obj, so repeated calls never stack
	/// two. info must hold a boxed int for every key read below, or the cast throws. setDlgContinue
	/// runs right after Instantiate and relies on Awake having already set the anchor fields; Start
	/// runs later.
	/// </summary>
	public static GameObject start(GameObject obj, float z, Hashtable info)
	{
		Transform tr = obj.transform.FindChild("CommonDialogExtension(Clone)");
		if (tr != null) {
			return tr.gameObject;
		}
		GameObject dlg = (GameObject)Instantiate(Resources.Load("prefabs/Common/CommonDialogExtension"));
		dlg.transform.parent = obj.transform;
		dlg.transform.localScale = new Vector3(1, 1, 1);
		dlg.transform.localPosition = new Vector3(0, 0, z);
		DialogHomeExtension dialog = dlg.GetComponent<DialogHomeExtension>();
		dialog.parentObj = obj;
		dialog.type = (int)info["type"];
		dialog.lv = (int)info["lv"];
		dialog.shell = (int)info["shell"];
		dialog.medal = (int)info["medal"];
		dialog.year = (int)info["year"];
		dialog.nowCount = (int)info["nowCount"];
		dialog.nowMax = (int)info["nowMax"];
		dialog.cancelMax = (int)info["cancelMax"];
		dialog.nowCount2 = (int)info["nowCount2"];
		dialog.nowMax2 = (int)info["nowMax2"];
		dialog.cancelMax2 = (int)info["cancelMax2"];

		dialog.setDlgContinue();
		return dlg;
	}

	// Use this for initialization
	void Awake ()
	{
		// Looked up in Awake rather than Start because start calls setDlgContinue before Start has
		// run.
		panelAnchorUp = transform.FindChild("Anchor(Up)").gameObject;
		panelAnchorBottom = transform.FindChild("Anchor(Bottom)").gameObject;
	}
	void Start ()
	{
		// Incremented here and decremented in OnDestroy, so each dialog adds to the shared guard
		// only while it exists.
		DataManager.Instance.touchGuardCount++;
		
		ResolutionSupport.entryAnchorUp(panelAnchorUp);
		ResolutionSupport.entryAnchorBottom(panelAnchorBottom);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Asks the parent's LayerFarmStableStatus to send the next week with 0 and clear its event
	/// flag, then destroys this dialog; parentObj must have that component.
	/// </summary>
	void end(){
		// ダイアログ破棄の連続
		// まずこのダイアログ
		LayerFarmStableStatus parent = parentObj.GetComponent<LayerFarmStableStatus>();
		parent.sendNextWeek (0);
		parent.clearEventFlag ();
		Destroy (gameObject);
	}

	void OnDestroy()
	{
		DataManager.Instance.touchGuardCount--;
		
		ResolutionSupport.clearAnchorUp(panelAnchorUp);
		ResolutionSupport.clearAnchorBottom(panelAnchorBottom);
	}

	// 続ける
	void setDlgContinue()
	{
		// Builds the first view and is also used to come back from OVER or a declined secretary
		// dialog. Farm keeps two count rows; stable lifts row 1 to y 40, deletes the row 2
		// objects, sets a title on Label1 and adds a medal sprite. Both sides of each row show
		// now/max, e.g. "3/5".
		UILabel label;
		string Iconname1 = string.Empty;
		string Iconname2 = string.Empty;

		switch (type) {
		case TYPE_FARM:
			setupExtendFarmStrings(lv, ref Iconname1, ref Iconname2);
			setupExtendFarmLayout(lv);
			break;
			
		case TYPE_STABLE:
			setupExtendStableStrings(lv, ref Iconname1, ref Iconname2);
			// A stable has only one count row, so row 1 and its arrow are moved up to where the
			// two rows were.
			Transform trans01 = panelAnchorUp.transform.FindChild("Panel/Label1");
			trans01.localPosition = new Vector3(trans01.localPosition.x, 40.0f, 0.0f);
			trans01 = panelAnchorUp.transform.FindChild("Panel/Label1L");
			trans01.localPosition = new Vector3(trans01.localPosition.x, 40.0f, 0.0f);
			trans01 = panelAnchorUp.transform.FindChild("Panel/Label1R");
			trans01.localPosition = new Vector3(trans01.localPosition.x, 40.0f, 0.0f);
			trans01 = panelAnchorUp.transform.FindChild("Panel/Sprite (FarmExtensionArrowS1)");
			trans01.localPosition = new Vector3(trans01.localPosition.x, 36.0f, 0.0f);
			trans01 = panelAnchorUp.transform.FindChild("Panel/Label2");
			// Null checks let the stable branch run again after the row 2 objects are gone.
			if (trans01 != null) {
				GameObject.Destroy(trans01.gameObject);
			}
			trans01 = panelAnchorUp.transform.FindChild("Panel/Label2L");
			if (trans01 != null) {
				GameObject.Destroy(trans01.gameObject);
			}
			trans01 = panelAnchorUp.transform.FindChild("Panel/Label2R");
			if (trans01 != null) {
				GameObject.Destroy(trans01.gameObject);
			}
			trans01 = panelAnchorUp.transform.FindChild("Panel/Sprite (FarmExtensionArrowS2)");
			if (trans01 != null) {
				GameObject.Destroy(trans01.gameObject);
			}
			
			label = panelAnchorUp.transform.FindChild("Panel/Label1").gameObject.GetComponent<UILabel>();
			label.text = Localiz.str[2];

			// Medal icon next to the medal count, drawn at depth 100.
			medalObj = new GameObject();
			medalObj.transform.parent = panelAnchorUp.transform.FindChild("Panel");
			medalObj.AddComponent<UISprite>();
			medalObj.transform.localPosition = new Vector3(33, -14, -1);
			medalObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			medalObj.name = "Sprite (Medal)";
			NGUISupport.changeSpriteImage(medalObj, "CommonIconMedal", "textures/common/common/CommonAtlasPrefab");
			UISprite sprite04 = medalObj.GetComponent <UISprite>();
			sprite04.depth = 100;
			break;
		}
		// E.g. sizeStr "L" followed by the localized sentence; with an unknown level only the
		// sentence shows.
		string comment = sizeStr + Localiz.str[3];
		setComment(comment);
		
		GameObject spriteNow = panelAnchorUp.transform.FindChild("Panel/Sprite (FarmExtensionFarmNow)").gameObject;
		GameObject spriteNext = panelAnchorUp.transform.FindChild("Panel/Sprite (FarmExtensionFarmNext)").gameObject;
		NGUISupport.changeSpriteImage(spriteNow, Iconname1);
		NGUISupport.changeSpriteImage(spriteNext, Iconname2);
		spriteNow.transform.localScale  = new Vector3(120f, 120f, 1.0f);
		spriteNext.transform.localScale = new Vector3(120f, 120f, 1.0f);
		label = panelAnchorUp.transform.FindChild("Panel/Label1L").gameObject.GetComponent<UILabel>();
		label.text = string.Empty + nowCount + "/" + nowMax;
		label = panelAnchorUp.transform.FindChild("Panel/Label1R").gameObject.GetComponent<UILabel>();
		label.text = string.Empty + nowCount + "/" + nowMax;
		// Row 3 shows the year with the shell cost for a farm, or the year with the medal count
		// for a stable.
		if (type == TYPE_FARM) {
			label = panelAnchorUp.transform.FindChild("Panel/Label2L").gameObject.GetComponent<UILabel>();
			label.text = string.Empty + nowCount2 + "/" + nowMax2;
			label = panelAnchorUp.transform.FindChild("Panel/Label2R").gameObject.GetComponent<UILabel>();
			label.text = string.Empty + nowCount2 + "/" + nowMax2;
			label = panelAnchorUp.transform.FindChild("Panel/Label3L").gameObject.GetComponent<UILabel>();
			label.text = string.Empty + year + Localiz.str[4] + UtilityProject.getShellString(shell, true);
		} else {
			label = panelAnchorUp.transform.FindChild("Panel/Label3L").gameObject.GetComponent<UILabel>();
			label.text = string.Empty + year + Localiz.str[5] + medal + Localiz.str[6];
		}
		label = panelAnchorUp.transform.FindChild("Panel/Button(Cancel)/Label").gameObject.GetComponent<UILabel>();
		label.text = Localiz.str[7];
		label = panelAnchorUp.transform.FindChild("Panel/Button(OK)/Label").gameObject.GetComponent<UILabel>();
		label.text = sizeStr + Localiz.str[8];
		phase = PHASE.CONTINUE;
	}

	// 秘書に聞く
	void setDlgSecretaryAsk()
	{
		// Shown for return code 2: only the comment and OK label change, and the next OK press
		// opens the secretary confirmation.
		UILabel label;
		string comment = Localiz.str[9];
		setComment(comment);
		label = panelAnchorUp.transform.FindChild("Panel/Button(OK)/Label").gameObject.GetComponent<UILabel>();
		label.text = Localiz.str[10];
		phase = PHASE.SECRETARY_ASK;
	}

	// 秘書に聞いた場合の、延長できた（続けた場合も）
	void setDlgSuccess()
	{
		// Shown for return code 1. Cancel is removed and OK is centred at x 0, turned green and
		// labelled OK, so the next press reaches the SUCCESS case and calls end.
		UILabel label;
		string comment = sizeStr + Localiz.str[11];
		setComment(comment);
		GameObject button1 = panelAnchorUp.transform.FindChild("Panel/Button(Cancel)").gameObject;
		Destroy (button1);
		GameObject button2 = panelAnchorUp.transform.FindChild("Panel/Button(OK)").gameObject;
		button2.transform.localPosition = new Vector3(0, button2.transform.localPosition.y, button2.transform.localPosition.z);
		GameObject sprite2 = button2.transform.FindChild("Background").gameObject;
		NGUISupport.changeSpriteImage(sprite2, "CommonButton195_98Green");
		label = button2.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
		label.text = "OK";
		phase = PHASE.SUCCESS;
	}

	// 次に延長するのを我慢した場合
	void setDlgCancel()
	{
		// Shows the fallback: the next icon becomes the S size, the right side shows now over the
		// cancel limit and row 3 is cleared. After rebuilding the buttons as setDlgSuccess does,
		// it destroys the dialog itself, so OnDestroy releases the guard without going through
		// end.
		UILabel label;
		// 強制的にちょっとだけ延長,  
		GameObject ObjNameR = panelAnchorUp.transform.FindChild("Panel/Sprite (FarmExtensionFarmNext)").gameObject;
		NGUISupport.changeSpriteImage(ObjNameR, "FarmExtensionFarmS");
		ObjNameR.transform.localScale  = new Vector3(120f, 120f, 1.0f);

		// right side
		label = panelAnchorUp.transform.FindChild("Panel/Label1R").gameObject.GetComponent<UILabel>();
		label.text =  string.Empty + nowCount + "/" + cancelMax;
		
		if (type == TYPE_FARM) {
			label = panelAnchorUp.transform.FindChild("Panel/Label2R").gameObject.GetComponent<UILabel>();
			label.text =  string.Empty + nowCount2 + "/" + cancelMax2;
		}
		
		// 強制的に勲章数は消す
		label = panelAnchorUp.transform.FindChild("Panel/Label3L").gameObject.GetComponent<UILabel>();
		label.text = string.Empty;

		// 強制的に勲章アイコンは消そう
		// 勲章数が少ないから更新不可
		if (type == TYPE_STABLE && medalObj != null) {
			Destroy (medalObj);
			medalObj = null;
		}
		
		string comment = sizeStr + Localiz.str[12];
		setComment(comment);

		// ダイアログの書き直し
		GameObject button1 = panelAnchorUp.transform.FindChild("Panel/Button(Cancel)").gameObject;
		Destroy (button1);
		GameObject button2 = panelAnchorUp.transform.FindChild("Panel/Button(OK)").gameObject;
		button2.transform.localPosition = new Vector3(0, button2.transform.localPosition.y, button2.transform.localPosition.z);
		GameObject sprite2 = button2.transform.FindChild("Background").gameObject;
		NGUISupport.changeSpriteImage(sprite2, "CommonButton195_98Green");
		label = button2.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
		label.text = "OK";
		phase = PHASE.CANCEL;

		// もー、消えちゃいな
		Destroy (gameObject);
	}

	// 延長を使い切った場合
	void setDlgOver()
	{
		// A count above its cancel limit is coloured red with NGUI colour codes: nowCount 5 and
		// cancelMax 3 give "[FF0000]5[000000]/3", while 3 and 3 stay plain "3/3".
		UILabel label;
		label = panelAnchorUp.transform.FindChild("Panel/Label1R").gameObject.GetComponent<UILabel>();
		if (nowCount > cancelMax) {
			label.text = "[FF0000]" + nowCount + "[000000]/" + cancelMax;
		} else {
			label.text = string.Empty + nowCount + "/" + cancelMax;
		}
		if (type == TYPE_FARM) {
			label = panelAnchorUp.transform.FindChild("Panel/Label2R").gameObject.GetComponent<UILabel>();
			if (nowCount2 > cancelMax2) {
				label.text = "[FF0000]" + nowCount2 + "[000000]/" + cancelMax2;
			} else {
				label.text = string.Empty + nowCount2 + "/" + cancelMax2;
			}
		}
		string comment = Localiz.str[13];
		setComment(comment);
		label = panelAnchorUp.transform.FindChild("Panel/Button(Cancel)/Label").gameObject.GetComponent<UILabel>();
		label.text = Localiz.str[14];
		label = panelAnchorUp.transform.FindChild("Panel/Button(OK)/Label").gameObject.GetComponent<UILabel>();
		// The OK label differs by type; the OVER case of pushButtonOK then sends mode 3.
		if (type == TYPE_FARM) {
			label.text = Localiz.str[15];
		} else {
			label.text = Localiz.str[16];
		}
		phase = PHASE.OVER;
	}

	// 説明文の書きかえ
	void setComment(string str)
	{
		// Every view writes its explanation into the same comment label.
		UILabel label;
		label = panelAnchorUp.transform.FindChild("CommentWindow/Label(Comment)").gameObject.GetComponent<UILabel>();
		label.text = str;
	}

	void pushButtonCancel()
	{
		// CONTINUE and SECRETARY_ASK both open the update web page and switch to the cancel view;
		// OVER goes back to the continue view; SUCCESS, CANCEL and NONE ignore the press.
		switch (phase) {
		case PHASE.CONTINUE:
		case PHASE.SECRETARY_ASK:
			changeExtensionDialog();
			break;
		case PHASE.OVER:
			setDlgContinue();
			break;
		}
	}
	
	void pushButtonOK()
	{
		// OK sends a continue request from CONTINUE (second argument 0 for a farm, 1 otherwise)
		// and from OVER (3), opens the secretary confirmation from SECRETARY_ASK, and closes
		// through end from SUCCESS or CANCEL.
		switch (phase) {
		case PHASE.CONTINUE:
			{
				HttpConnectionFarmGetHomeExtentionContinue script = new HttpConnectionFarmGetHomeExtentionContinue();
				if (type == TYPE_FARM) {
					script.initSendData(type, 0);
				} else {
					script.initSendData(type, 1);
				}
				HttpConnection.CallBack callBack = new HttpConnection.CallBack(recvContinue);
				// recvContinue receives the reply and picks the next view.
				LayerConnection.ConnectionStart(script, callBack);
			}
			break;
		case PHASE.SECRETARY_ASK:
			{
				// ダイアログを書き換える
				UILabel label;
				GameObject obj;
				string comment = Localiz.str[17];
				setComment(comment);
				string message = Localiz.str[18] + UtilityProject.getShellString(shell, true) + Localiz.str[19] + Localiz.str[20] + medal + Localiz.str[21];
				// The confirmation is a child of this dialog at z -300 and calls back
				// callBackSecretaryAsk by name.
				GameObject dlg = Dialog.start(gameObject, -300.0f, Dialog.STYLE.OK_NG, message, "callBackSecretaryAsk");
				Dialog dialog = dlg.GetComponent<Dialog>();
				dialog.clearBackGround();

				// 勲章マークを表示
				medalObj = new GameObject();
				medalObj.transform.parent = dlg.transform.FindChild("Panel");
				medalObj.AddComponent<UISprite>();
				medalObj.transform.localPosition = new Vector3(0, 43, -1);
				medalObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				medalObj.name = "Sprite (Medal)";
				NGUISupport.changeSpriteImage(medalObj, "CommonIconMedal", "textures/common/common/CommonAtlasPrefab");
				UISprite sprite = medalObj.GetComponent <UISprite>();
				sprite.depth = 100;

				// The font atlas is made a child of the confirmation, so it is destroyed along
				// with it; both button labels switch to this font with effects off.
				GameObject prefabT = (GameObject)Instantiate(Resources.Load("fonts/FontShingoAtlas"));
				prefabT.transform.parent = dlg.transform;
				UIFont font = prefabT.GetComponent<UIFont>();

				obj = dlg.transform.FindChild("Panel/Button(NG)/Label").gameObject;
				label = obj.GetComponent<UILabel>();
				label.text = Localiz.str[22];
				label.effectStyle = UILabel.Effect.None;
				label.font = font;
				obj = dlg.transform.FindChild("Panel/Button(OK)/Label").gameObject;
				label = obj.GetComponent<UILabel>();
				label.text = Localiz.str[23];
				label.effectStyle = UILabel.Effect.None;
				label.font = font;
				obj = dlg.transform.FindChild("Panel/Button(OK)/Background").gameObject;
				NGUISupport.changeSpriteImage(obj, "CommonButton195_98Red");
			}
			break;
		case PHASE.SUCCESS:
			end ();
			break;
		case PHASE.CANCEL:
			end ();
			break;
		case PHASE.OVER:
			{
				{
					HttpConnectionFarmGetHomeExtentionContinue script = new HttpConnectionFarmGetHomeExtentionContinue();
					script.initSendData(type, 3);
					HttpConnection.CallBack callBack = new HttpConnection.CallBack(recvContinue);
					LayerConnection.ConnectionStart(script, callBack);
				}
			}
			break;
		}
	}

	void recvContinue(HttpConnectionScriptBase script)
	{
		// Return codes: 1 success view, 2 secretary view, 3 a medal purchase prompt with view and
		// phase left unchanged, 4 cancel view, and anything else ends the dialog.
		HttpConnectionFarmGetHomeExtentionContinue s = (HttpConnectionFarmGetHomeExtentionContinue)script;
		if (s.returnCode == 1) {
			setDlgSuccess();
		} else if (s.returnCode == 2) {
			setDlgSecretaryAsk();
		} else if (s.returnCode == 3) {
			string message = Localiz.str[24];
			Dialog.start(gameObject, -300.0f, Dialog.STYLE.OK_NG, message, "callBackBuyMedal");
		} else if (s.returnCode == 4) {
			setDlgCancel();
		} else {
			end ();
		}
	}

	/// <summary>
	/// On OK, opens the payment page in the web view with close and back buttons; NG leaves the
	/// dialog as it is.
	/// </summary>
	void callBackBuyMedal(Dialog.BUTTON type)
	{
		if (type == Dialog.BUTTON.OK) {
			DataManager.Instance.webView.titlName = Localiz.str[25];
			DataManager.Instance.webView.apps = "web";
			DataManager.Instance.webView.page = "payment/index";
			DataManager.Instance.webView.buttonClose = true;
			DataManager.Instance.webView.buttonBack = true;

			SceneManager.Instance.disable ();
			SceneManager.Instance.push("sceneWebView");
		}
	}

	void callBackSecretaryAsk(Dialog.BUTTON type)
	{
		if (type == Dialog.BUTTON.OK) {
			{
				HttpConnectionFarmGetHomeExtentionContinue script = new HttpConnectionFarmGetHomeExtentionContinue();
				// The parameter named type hides the field, so this.type is needed here to send
				// farm or stable.
				script.initSendData(this.type, 1);
				HttpConnection.CallBack callBack = new HttpConnection.CallBack(recvContinue);
				LayerConnection.ConnectionStart(script, callBack);
			}
		} else {
			setDlgContinue();
		}
	}

	/// <summary>
	/// True when either count is above its cancel limit, e.g. nowCount2 4 against cancelMax2 3.
	/// </summary>
	bool checkOver()
	{
		bool ret = false;

		if (nowCount > cancelMax) {
			ret = true;
		}
		if (nowCount2 > cancelMax2) {
			ret = true;
		}

		return ret;
	}
	
	/// <summary>
	/// Levels 2, 3 and 4 pick the M, L and G icons, with the same icon for now and next; any other
	/// level leaves sizeStr and both names as they were.
	/// </summary>
	void setupExtendFarmStrings(int level, 
	                            ref string nowIconName, ref string nextIconName)
	{
		switch (level) {
		case 2:
			sizeStr = Localiz.str[26];
			nowIconName = "FarmExtensionFarmM";
			nextIconName = "FarmExtensionFarmM";
			break;
		case 3:
			sizeStr = Localiz.str[27];
			nowIconName = "FarmExtensionFarmL";
			nextIconName = "FarmExtensionFarmL";
			break;
		case 4:
			sizeStr = Localiz.str[28];
			nowIconName = "FarmExtensionFarmG";
			nextIconName = "FarmExtensionFarmG";
			break;
		}
	}
	
	void setupExtendStableStrings(int level, 
	                              ref string nowIconName, ref string nextIconName)
	{
		switch (level) {
		case 2:
			sizeStr = Localiz.str[29];
			nowIconName = "FarmExtensionStableM";
			nextIconName = "FarmExtensionStableM";
			break;
		case 3:
			sizeStr = Localiz.str[30];
			nowIconName = "FarmExtensionStableL";
			nextIconName = "FarmExtensionStableL";
			break;
		case 4:
			sizeStr = Localiz.str[31];
			nowIconName = "FarmExtensionStableG";
			nextIconName = "FarmExtensionStableG";
			break;
		}
	}

	/// <summary>
	/// Only level 4 (level &gt; 3) moves the second arrow and Label2R 20 units right. The offset
	/// adds to the current position, so each run moves them another 20.
	/// </summary>
	void setupExtendFarmLayout(int level)
	{
		if (level > 3) {
			// 延長回数表示の表示位置、調整
			float posX = 20;
			Transform tans;
			tans = panelAnchorUp.transform.FindChild("Panel/Sprite (FarmExtensionArrowS2)");
			if (tans != null) {
				tans.localPosition += new Vector3(posX,  0, 0);
			}
			UILabel label;
			label = panelAnchorUp.transform.FindChild("Panel/Label2R").gameObject.GetComponent<UILabel>();
			// Only the label's own lookup is checked here; FindChild returning null would already
			// throw on .gameObject.
			if (label != null) {
				label.transform.localPosition += new Vector3(posX,  0, 0);
			}
		}
	}

	/// <summary>
	/// Opens the farm or stable update page, chosen by type, with close and back disabled. It then
	/// calls setDlgCancel, which destroys this dialog.
	/// </summary>
	void changeExtensionDialog()
	{
		DataManager dm = DataManager.Instance;
		
		dm.webView.titlName = Localiz.str[32];
		dm.webView.apps = "web";
		dm.webView.page = (type == TYPE_FARM) ? "extension/updatingfarm": "extension/updatingstable";
		dm.webView.buttonClose = false;
		dm.webView.buttonBack = false;
		
		SceneManager.Instance.disable();
		SceneManager.Instance.push("sceneWebView");
		setDlgCancel();
	}
}
