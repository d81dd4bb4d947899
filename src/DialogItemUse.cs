/*
 * Builds a confirmation dialog for using an item on a horse, lets the player confirm or cancel,
 * and reports the server's result. The static start method creates the dialog from a prefab and
 * fills it with the item's price or owned count, a speech comment, a before/after effect line and
 * a strength arrow, then loads the item atlas asynchronously. Input stays blocked until that load
 * finishes. OK sends a use request whose return code leads to a purchase prompt, a limited-time
 * notice or a result dialog with sound effects. Cancel, or the Android back key, notifies the
 * target and closes the dialog with a scale tween; the object is destroyed when the tween ends.
 */
using UnityEngine;
using System.Collections;

public class DialogItemUse : MonoBehaviour {

	/// <summary>
	/// Value passed to the target's funcName message: NG on cancel, OK once the success report
	/// dialog is acknowledged.
	/// </summary>
	public enum BUTTON{
		OK,
		NG,
	}

	// Resource
	private GameObject			panelAnchorUp;	

	// 汎用データ
	private GameObject			target;
	private GameObject			commentObj;

	private string				funcName;
	private string				itemUseFuncName;

	/// <summary>
	/// Tween state read by tweenScaleFinish: 0 before close, 1 after the settle tween, 2 once close
	/// has started.
	/// </summary>
	private int					scaleFlag;
	/// <summary>
	/// Frames left before input is accepted; Update counts it down to 0. It starts at 5 and is
	/// reset to 60 on each accepted press.
	/// </summary>
	private int					touchIgnoreTime;
	/// <summary>
	/// Every input path requires this to be false; Start sets it false.
	/// </summary>
	private bool				sendFlag;
	private Hashtable			itemInfo;
	private int					horseId;
	private int					weightLimit;
	private HorseBase.STATUS	horseStatus;
	private GameObject			itemAtlasObj;
	/// <summary>
	/// Stays false until loadTextureCallBack runs, so both buttons ignore presses while the atlas
	/// is loading.
	/// </summary>
	private bool				itemImageDisplayed;

	/// <summary>
	/// If obj already has a child named "CommonDialogItemUse(Clone)", that dialog is returned and
	/// no second one is built. itemInfo must hold string values; value and quantity must be numeric
	/// for int.Parse. If money and medal are read, they must be numeric as well.
	/// </summary>
	public static GameObject start(GameObject obj, float z, Hashtable itemInfo, int horseId, int weightLimit,
	                              HorseBase.STATUS status,string func = "", GameObject target = null, string itemUseFunc = ""){
		GameObject child;

		// 二重起動禁止
		Transform tr = obj.transform.FindChild("CommonDialogItemUse(Clone)");
		if( tr != null ){ return tr.gameObject; }

		GameObject				actTarget = obj;
		// Messages go to target when one is given, otherwise to obj, the dialog's parent.
		if( target != null ){ actTarget = target; }

		// ダイアログ生成
		GameObject o = (GameObject)Instantiate(Resources.Load("prefabs/Common/CommonDialogItemUse"));
		o.transform.parent = obj.transform;
		o.transform.localScale = new Vector3(1, 1, 1);
		o.transform.localPosition = new Vector3(0, 0, z);
		DialogItemUse	script = o.GetComponent<DialogItemUse>();
		script.target = actTarget;
		script.funcName = func;
		script.itemUseFuncName = itemUseFunc;
		script.itemInfo = itemInfo;
		script.horseId = horseId;
		script.weightLimit = weightLimit;
		script.horseStatus = status;

		// 子供オブジェクト
		GameObject	panel;
		panel = o.transform.FindChild("Panel").gameObject;
		UILabel infoLabel;
		UILabel shellLabel;

		child = panel.transform.FindChild("Label(Info)").gameObject;
		infoLabel = child.GetComponent<UILabel>();
		child = panel.transform.FindChild("Label(Shell)").gameObject;
		shellLabel = child.GetComponent<UILabel>();
		child = panel.transform.FindChild("Label(ShellUnit)").gameObject;
		UILabel shellUnitLabel = child.GetComponent<UILabel>();

		infoLabel.text = (string)itemInfo["description"];
		string strQuantity = (string)itemInfo["quantity"];
		string commentString = string.Empty;
		string commentFace = "common_message_face_1_0";
		// Type is compared as a string here, so type 7 must arrive as "7". It adds a prefix text
		// and switches the comment face.
		if ((string)itemInfo["type"] == "" + 7){
			commentString += Localiz.str[33];
			commentFace = "common_message_face_0_0";
		}
		// Quantity "0" means the item is not owned, so a price is shown. Money only shows the
		// formatted amount with unit "G". A non-zero medal shows the medal count and icon. Both
		// "0" gives a message chosen by status. When the item is owned, the quantity is shown and
		// the currency icon is removed.
		if( strQuantity.CompareTo("0") == 0 ){
			string shell = (string)itemInfo["money"];
			string medal = (string)itemInfo["medal"];
			if( shell.CompareTo("0") == 0 && medal.CompareTo("0") == 0 ){
				if( status != null ){
					commentString = commentString + (string)itemInfo["name"] + Localiz.str[34];
				} else {
					commentString = commentString + (string)itemInfo["name"] + Localiz.str[35];
				}
			} else if( medal.CompareTo("0") == 0 ){
				shellLabel.text = UtilityProject.getShellString(int.Parse(shell));
				shellUnitLabel.text = "G";
				commentString = commentString + (string)itemInfo["name"] + Localiz.str[36];
			} else {
				shellLabel.text = medal;
				shellUnitLabel.text = Localiz.str[37];
				commentString = commentString + (string)itemInfo["name"] + Localiz.str[38];
				GameObject	iconShell = o.transform.FindChild("Panel/Sprite (IconShell)").gameObject;
				NGUISupport.changeSpriteImage(iconShell, "CommonIconMedal");
			}
		} else {
			shellLabel.text = strQuantity;
			shellUnitLabel.text = Localiz.str[39];
			commentString = commentString + (string)itemInfo["name"] + Localiz.str[40];
			GameObject	iconShell = o.transform.FindChild("Panel/Sprite (IconShell)").gameObject;
			Destroy(iconShell);
		}

		string[] commentArray = new string[]{commentString};
		// panelAnchorUp is already set because Awake runs during Instantiate, before this line.
		script.commentObj = Comment.start( script.panelAnchorUp, -150f, commentArray, commentFace, true );
		script.commentObj.transform.localPosition = new Vector3(0, 707f, -150f);
		Comment	commentScript = script.commentObj.GetComponent<Comment>();
		commentScript.setWaitMode(Comment.WAIT_MODE.WINDOW);
		commentScript.clearBackGround();
		commentScript.clearTouch();
		commentScript.clearCursor();

		GameObject	effectObj = panel.transform.FindChild("Label(Effect)").gameObject;
		UILabel		effectLabel = effectObj.GetComponent<UILabel>();
		// getEffectString reads horseStatus and weightLimit, which are assigned above.
		effectLabel.text = script.getEffectString();
		float effectWidth = NGUISupport.getLabelWidth(effectObj);

		Transform	arrowTransform = panel.transform.FindChild("Sprite (Arrow)");
		TrainingArrowEffect	arrowScript = arrowTransform.GetComponent<TrainingArrowEffect>();
		// Places the arrow 20 units past half the effect text's width; a label 200 wide gives x =
		// 120.
		arrowScript.originalPosition = new Vector3(effectWidth/2+20, arrowTransform.localPosition.y, arrowTransform.localPosition.z);
		int arrowType = 0;
		int value = int.Parse((string)itemInfo["value"]);
		// For type 0, value 6+ gives 3, 4–5 gives 2, 2–3 gives 1, and below 2 gives 0. For
		// example, value 5 gives 2. Type 1 gives 3 at 99+ and 2 otherwise, with a different
		// sprite. Any other type keeps 0, so the arrow is destroyed.
		if ((string)itemInfo["type"] == "" + 0){
			if( 6 <= value ){
				arrowType = 3;
			} else if( 4 <= value ){
				arrowType = 2;
			} else if( 2 <= value ){
				arrowType = 1;
			} else {
				arrowType = 0;
			}
		} else if ((string)itemInfo["type"] == "" + 1){
			if( 99 <= value ){
				arrowType = 3;
			} else {
				arrowType = 2;
			}
			NGUISupport.changeSpriteImage(arrowTransform.gameObject, "TrainingSelectArrow6");
		}
		if( arrowType != 0 ){
			arrowScript.arrowType = arrowType;
		} else {
			Destroy(arrowTransform.gameObject);
		}

		// asset load
		ArrayList paramAsset = new ArrayList();
		// loadTextureCallBack is invoked on o by name. nowLoadingStart here is paired with
		// nowLoadingEnd in that callback.
		AssetBundleManager.Instance.loadAssetBundle("commonItemAtlas", paramAsset, o, "loadTextureCallBack");
		SceneManager.Instance.nowLoadingStart();
		script.itemImageDisplayed = false;

		return o;
	}

	private void Awake(){
		scaleFlag = 0;
		panelAnchorUp = transform.FindChild("Anchor(Up)").gameObject;
	}

	// Use this for initialization
	private void Start () {
		// Paired with the decrement in OnDestroy, so every dialog that started releases its guard
		// when destroyed.
		++DataManager.Instance.touchGuardCount;
		touchIgnoreTime = 5;
		sendFlag = false;
		ResolutionSupport.entryAnchorUp(panelAnchorUp);
	}

	private void OnDestroy(){
		--DataManager.Instance.touchGuardCount;
		ResolutionSupport.clearAnchorUp(panelAnchorUp);
	}

	// Update is called once per frame
	private void Update () {
		if( touchIgnoreTime > 0 ){ --touchIgnoreTime; }
		// The back key acts as cancel only after the ignore frames pass and while no loading layer
		// is shown.
		if(Application.platform == RuntimePlatform.Android){
			if( touchIgnoreTime == 0 && !sendFlag && 
			   !SceneManager.Instance.hasLayerNowLoading() && Input.GetKeyUp(KeyCode.Escape) ){
				pushButtonNG();
			}
		}
	}

	private void loadTextureCallBack(ArrayList paraList){
		AssetBundle	assetBundle = (AssetBundle)paraList[0];
		itemAtlasObj = (GameObject)assetBundle.Load("commonItemAtlas", typeof(GameObject));

		GameObject panel = transform.FindChild("Panel").gameObject;
		string iconImageName = itemInfo["icon"] as string;
		// Keeps the 16 characters starting at index 5 of the icon name; a name shorter than 21
		// characters throws.
		iconImageName = iconImageName.Substring(5, 16);
		GameObject imageLabel = panel.transform.FindChild("Sprite (Item)").gameObject;
		NGUISupport.changeSpriteImage(imageLabel, iconImageName, itemAtlasObj);
		imageLabel.transform.localScale = new Vector3(114, 114, 1);

		SceneManager.Instance.nowLoadingEnd();
		itemImageDisplayed = true;
	}

	public void pushButtonOK(){
		if( itemImageDisplayed && touchIgnoreTime == 0 && !sendFlag ){
			// Blocks repeated presses for 60 frames, after which Update has counted it back to 0.
			touchIgnoreTime = 60;
			SoundManager.playSe(SoundManager.SE.OK);

			// Mirrors the display branch in start: 0 when owned, 1 when unowned with medal "0", 2
			// when unowned with a medal price.
			int price_type = 0;
			string strQuantity = (string)itemInfo["quantity"];
			if( strQuantity.CompareTo("0") == 0 ){
				string medal = (string)itemInfo["medal"];
				if( medal.CompareTo("0") == 0 ){
					price_type = 1;
				} else {
					price_type = 2;
				}
			}

			// Connection開始
			HttpConnectionFarmUseItem	script = new HttpConnectionFarmUseItem();
			script.initSendData(horseId, (string)itemInfo["item_id"], price_type);
			HttpConnection.CallBack		callBack = new HttpConnection.CallBack(recvItemUse);
			LayerConnection.ConnectionStart(script, callBack);
		}
	}

	public void pushButtonNG(){
		if( itemImageDisplayed && touchIgnoreTime == 0 && !sendFlag ){
			touchIgnoreTime = 60;
			SoundManager.playSe(SoundManager.SE.OK);

			// The target is notified before the closing tween starts.
			if( funcName != null && funcName.CompareTo(string.Empty) != 0 ){ target.SendMessage(funcName, BUTTON.NG); }
			close();
		}
	}

	public void close(){
		GameObject	panel = gameObject.transform.FindChild("Panel").gameObject;
		// Shrinks the panel to zero over 0.25 s. Because scaleFlag is 2, tweenScaleFinish then
		// destroys the dialog.
		TweenScale	ta = TweenScale.Begin( panel, 0.25f, new Vector3(0, 0, 0) );
		ta.eventReceiver = gameObject;
		ta.callWhenFinished = "tweenScaleFinish";
		scaleFlag = 2;
	}

	public void tweenScaleFinish(TweenScale scale){
		// A tween that finishes before close was called gets a 0.1 s tween back to full scale.
		if      ( scaleFlag == 0 ){
			TweenScale.Begin( scale.gameObject, 0.1f, new Vector3(1f, 1f, 1f) );
			scaleFlag = 1;
		} else if ( scaleFlag == 2 ){
			Destroy(gameObject);
		}
	}

	private void recvItemUse(HttpConnectionScriptBase script){
		HttpConnectionFarmUseItem	itemUse = (HttpConnectionFarmUseItem)script;
		// Codes 1, 2 and 3 open a follow-up dialog and stop here. Any other code is handled as a
		// successful use.
		if( itemUse.retCode == 1 ){
			string mes = Localiz.str[714];
			Dialog.start( gameObject, -300, Dialog.STYLE.OK_NG, mes, "callBackBuyShell" );
			return;
		} else if ( itemUse.retCode == 2 ){
			string mes = Localiz.str[42];
			Dialog.start( gameObject, -300, Dialog.STYLE.OK_NG, mes, "callBackBuyMedal");
			return;
		} else if ( itemUse.retCode == 3 ){
			Dialog.start( gameObject, -300, Dialog.STYLE.OK, Localiz.str[728], "callBackItemLimitedtime");
			return;
		}

		string itemname = (string)itemInfo["name"];
		// Here type is parsed as an int, so "7" and "07" both take the second branch.
		if (int.Parse((string)itemInfo["type"]) != 7){
			itemname += Localiz.str[43];
		} else {
			itemname += Localiz.str[44];
		}
		string[] commentArray = new string[]{itemname};
		Comment	 comment = commentObj.GetComponent<Comment>();
		comment.setText(commentArray);

		// Apply Dialog
		GameObject o = Dialog.start(gameObject, -300, Dialog.STYLE.OK, itemname, "callBackItemUseReport");
		Dialog	dialog = o.GetComponent<Dialog>();
		dialog.clearBackGround();

		GameObject child;
		child = o.transform.FindChild("Panel/Label").gameObject;
		child.transform.localPosition = new Vector3(-0, 76, -3);
		UILabel effectLabel = child.GetComponent<UILabel>();
		effectLabel.text = getEffectString();


		// sound
		string	itemID = (string)itemInfo["item_id"];
		// Sound is chosen by item id; ids not listed play nothing.
		if( itemID != null && itemID != string.Empty ){
			if       (itemID == "100010" || itemID == "100123"){
				SoundManager.playSe(SoundManager.SE.RECOVERY);
			} else if(itemID == "100006"){
				SoundManager.playSe(SoundManager.SE.HORSE_BREATH);
			} else if(itemID == "100007"){
				SoundManager.playSe(SoundManager.SE.HORSE_UNWILLING);
				SoundManager.playSe(SoundManager.SE.WEIGHT_RETURN);
			} else if(itemID == "100001" || itemID == "100002" || itemID == "100120" || itemID == "100121"){
				SoundManager.playSe(SoundManager.SE.HORSE_NEIGH);
				SoundManager.playSe(SoundManager.SE.WEIGHT_RETURN);
			} else if(itemID == "100009" || itemID == "100122"){
				SoundManager.playSe(SoundManager.SE.HORSE_NEIGH);
				SoundManager.playSe(SoundManager.SE.RECOVERY);
			}
		}

		// Sent without an argument, after the result dialog is shown.
		if( haveItemUseFunc() ){
			target.SendMessage(itemUseFuncName);
		}
	}

	private void callBackBuyMedal(Dialog.BUTTON type){
		if( type == Dialog.BUTTON.OK ){
			// Runs only on OK. It fills the shared web view settings, disables the current scene
			// and pushes the web view scene; callBackBuyShell differs only in the page.
			DataManager.Instance.webView.titlName = Localiz.str[45];
			DataManager.Instance.webView.apps = "web";
			DataManager.Instance.webView.page = "payment/index";
			DataManager.Instance.webView.buttonClose = true;
			DataManager.Instance.webView.buttonBack = true;
			SceneManager.Instance.disable();
			SceneManager.Instance.push("sceneWebView");
		}
	}

	private void callBackBuyShell(Dialog.BUTTON type){
		if( type == Dialog.BUTTON.OK ){
			DataManager.Instance.webView.titlName = Localiz.str[45];
			DataManager.Instance.webView.apps = "web";
			DataManager.Instance.webView.page = "shop/index?shop_type=2";
			DataManager.Instance.webView.buttonClose = true;
			DataManager.Instance.webView.buttonBack = true;
			SceneManager.Instance.disable();
			SceneManager.Instance.push("sceneWebView");
		}
	}

	// Item Use Okコールバック
	private void callBackItemUseReport(){
		// The target hears OK only after the player dismisses the success report.
		if( funcName != null && funcName.CompareTo(string.Empty) != 0 ){ target.SendMessage(funcName, BUTTON.OK); }
		close();
	}

	// Item Use limited time item コールバック
	private void callBackItemLimitedtime(){
		close();
		// This runs after close has started the tween, so the target is told while the dialog is
		// still fading out.
		if( haveItemUseFunc() ){
			target.SendMessage("forceEndRecoverDialog");
		}
	}

	/// <summary>
	/// For type 0, the after weight is Weight + value, capped at WeightBest + weightLimit. For
	/// example, Weight 480, value 10, WeightBest 470 and limit 15 gives 490, capped to 485. For
	/// type 1, the after fatigue is Tired − value, floored at 0: Tired 3.5 with value 5 shows 0.0.
	/// A non-zero value colours it red. Type 7 gives a fixed text; other types return an empty
	/// string.
	/// </summary>
	private string getEffectString(){
		string ret = string.Empty;

		int value = int.Parse((string)itemInfo["value"]);
		int type = int.Parse((string)itemInfo["type"]);
		switch(type){
		case 0:
			int afterWeight = horseStatus.Weight+value;
			if( (horseStatus.Weight+value) > (horseStatus.WeightBest+weightLimit) ){
				afterWeight = horseStatus.WeightBest+weightLimit;	// 超えちゃったよ
			}
			ret += Localiz.str[46];
			ret += UtilityProject.getWeightString(horseStatus.Weight, horseStatus.WeightBest, "FFFFFF");
			ret += Localiz.str[47];
			ret += UtilityProject.getWeightString(afterWeight, horseStatus.WeightBest, "FFFFFF");
			break;
		case 1:
			float afterTired = horseStatus.Tired-value;
			if( afterTired < 0f ){
				afterTired = 0f;
			}
			ret += Localiz.str[48];
			ret += horseStatus.Tired.ToString("f1") + Localiz.str[49];
			ret += Localiz.str[50];
			if(value != 0){
				ret += "[FF0000]";
			}
			ret += afterTired.ToString("f1") + Localiz.str[51];
			break;
		case 7:
			ret += Localiz.str[52];
			break;
		}

		return ret;
	}

	/// <summary>
	/// True only when itemUseFuncName is non-null and non-empty.
	/// </summary>
	private bool haveItemUseFunc(){
		if( itemUseFuncName != null && itemUseFuncName.CompareTo(string.Empty) != 0 ){
			return true;
		}
		return false;
	}
}
