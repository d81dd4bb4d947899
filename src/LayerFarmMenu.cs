/*
 * Drives the farm screen's top and bottom menu layer: the carrot (CP) counter with its refill
 * timer, the calendar page-flip animation, the info and event icons, the online race notice line,
 * the sub-menu and the buttons that open web views or other scenes. Update runs every frame; it
 * counts down the touch and calendar guards, advances the calendar animation, ticks the CP refill
 * once per second and refreshes the race notice once per minute. Most buttons are ignored until
 * touchIgnoreTime reaches zero, close the sub-menu and send "cancelSwipe" to the parent before
 * acting. The parent object must carry LayerFarmStableStatus, because the Android keys and the
 * calendar button call it directly.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Globalization;

/// <summary>
/// ファーム下メニュー レイヤー
/// </summary>
public class LayerFarmMenu : MonoBehaviour
{
	/// <summary>カレンダーガード時間</summary>
	private const int CALENDER_GUARD_TIME = 15;
	/// <summary>カレンダーの表示切替え時間</summary>
	private const int CALENDAR_TIME_MAX = 2;

	/// <summary>インフォメーションアイコン管理</summary>
	public FarmEventIconManager farmEventIconManager;

	/// <summary>イベント管理アトラス</summary>
	private GameObject eventAtlasObj;

	/// <summary>
	/// ナビ窓 InfoWindow
	/// </summary>
	private InfoWindow infoWindow;

	/// <summary>submenu開いているかフラグ</summary>
	public bool flagSubMenu;

	/// <summary>touch無視</summary>
	private int touchIgnoreTime;

	/// <summary>競馬場フラグ</summary>
	private bool onlineRaceFlag;

	/// <summary>当レイヤー管理UIAnchor(Up)</summary>
	private GameObject panelAnchorUp;

	/// <summary>当レイヤー管理Anchor(Bottom)</summary>
	private GameObject panelAnchorBottom;

	/// <summary>カレンダー動作中のフラグON</summary>
	private bool CalendarFlag;

	/// <summary>カレンダーアニメ指定</summary>
	private int CalendarStep;

	/// <summary>カレンダーの表示切替え時間</summary>
	private int CalendarTime;


	/// <summary>カレンダーのページめくりアニメ用 sprite</summary>
	private GameObject CalendarAnimeSprObj;

	/// <summary>カレンダー更新中ガード</summary>
	private int calenderGuardTime;

	/// <summary>cp更新UI用カウント</summary>
	private float countTime;
	/// <summary>ニンジンの現在の数</summary>
	private int nowCp;
	/// <summary>cp更新までの経過時間（秒単位）</summary>
	private int passageTime;
	/// <summary>１cp更新までの最大時間</summary>
	private int maxTime;

	/// <summary>
	/// Number of weeks to advance when the calendar month button is pressed; set to 1 there, then
	/// read by callBackCalenderFunc after the confirmation dialog and by getNextWeekCount.
	/// </summary>
	private int sendNextWeekCount;

	/// <summary>
	/// 競馬のお知らせデータ
	/// </summary>
	private ArrayList onlineRaceInfoList;

	/// <summary>
	///  競馬のお知らせ window
	/// </summary>
	private InfoWindow onlineRaceInfoWindow;

	/// <summary>最大ニンジンの数</summary>
	private int maxCp = 48;
	/// <summary>
	/// Culture passed to DateTime.Parse when reading each race notice "time" string, so those
	/// strings are read with this culture's date and time conventions.
	/// </summary>
	private CultureInfo dateFormat;

	/// <summary>
	///  競馬のお知らせ チェック用
	/// </summary>
	private int onlineRaceInfoCheckTime = -1;

	/// <summary>競馬のお知らせ表示オブジェクト</summary>
	private GameObject onlineRaceInfoObj;

	/// <summary>
	/// 初期化
	/// </summary>
	void Awake()
	{
		// The icon manager is created here instead of being taken from the inspector, and its
		// button target is this object, so icon presses come back to methods of this class such as
		// pushFarmeInfo.
		farmEventIconManager = new FarmEventIconManager();
		farmEventIconManager.buttonTargetObj = this.gameObject;
		flagSubMenu = false;
		onlineRaceFlag = false;

		// Both anchors must exist as direct children with these exact names; Start, the label
		// setters and OnDestroy all go through these two references.
		panelAnchorUp = transform.FindChild("Anchor(Up)").gameObject;
		panelAnchorBottom = transform.FindChild("Anchor(Bottom)").gameObject;

		// The second argument false keeps user overrides of the system culture out, so parsing
		// does not change with device settings.
		dateFormat = new CultureInfo("fr-FR", false);
		dateFormat.DateTimeFormat.FullDateTimePattern = "YYYY-MM-dd hh:mm:ss";
	}

	/// <summary>
	/// UIAnchorの基準点の決定その他
	/// </summary>
	void Start()
	{
		// Registers both anchors for resolution handling; OnDestroy clears the same two, so the
		// pair stays balanced over the layer's lifetime.
		ResolutionSupport.entryAnchorUp(this.panelAnchorUp);
		ResolutionSupport.entryAnchorBottom(this.panelAnchorBottom);

		// The race notice window is part of the bottom anchor and is told not to move.
		onlineRaceInfoObj = panelAnchorBottom.transform.FindChild ("OnlineRaceInfoPanel").gameObject;
		onlineRaceInfoWindow = onlineRaceInfoObj.GetComponent<InfoWindow> ();
		onlineRaceInfoWindow.moveFlag = false;

		// The shared navi window prefab is instantiated under the top anchor at y = 423 with
		// neutral rotation and unit scale; setNaviString and getNaviString use it through
		// infoWindow.
		var resourceObj = UnityEngine.Resources.Load ("prefabs/Common/CommonInfoWindow") as GameObject;
		var obj = Instantiate (resourceObj) as GameObject;
		obj.transform.parent = this.panelAnchorUp.transform;
		obj.transform.localPosition = new Vector3 (0, 423, 0);
		obj.transform.localEulerAngles = new Vector3 (0, 0, 0);
		obj.transform.localScale = new Vector3 (1, 1, 1);

		this.infoWindow = obj.GetComponent<InfoWindow> ();

		// Ignores touches for the first 10 frames after start so that a press carried over from
		// the previous screen does not trigger a menu button.
		touchIgnoreTime = 10;
	}

	/// <summary>
	/// シーンが再度有効になったとき
	/// </summary>
	public virtual void sceneActivated()
	{
		// Re-arms the same 10-frame touch guard when the scene becomes active again.
		touchIgnoreTime = 10;
	}
	
	/// <summary>
	/// アニメーション
	/// </summary>
	void Update()
	{
		// The icon manager is updated each frame before anything else, whether or not a loading
		// layer is shown.
		this.farmEventIconManager.update();
		if (CalendarFlag)
		{
			calendarAnime();
		}

		// The calendar guard counts down only while no loading layer is shown, so its 15 frames
		// are frames of usable screen time.
		if (SceneManager.Instance.hasLayerNowLoading() == false)
		{
			if (this.calenderGuardTime > 0)
			{
				this.calenderGuardTime--;
			}
		}

		if (this.touchIgnoreTime > 0)
		{
			this.touchIgnoreTime--;
		}

		// ニンジン回復時間の進捗管理
		this.countTime += Time.deltaTime;

		// countTime collects real seconds; subtracting 1 rather than resetting keeps the fraction,
		// so a 1.3 s frame still advances one tick and carries 0.3 s forward.
		if (1 <= this.countTime)
		{
			this.countTime -= 1;

			// passageTime, maxTimeの更新処理
			var tPassageTime = maxTime;

			// When CP is already at maxCp, tPassageTime stays at maxTime and the label below shows
			// 0:00 remaining; otherwise one second is added to the refill progress.
			if (this.nowCp < this.maxCp)
			{
				tPassageTime = passageTime + 1;

				// Example: maxTime 180, passageTime 179, nowCp 10, maxCp 48 gives tPassageTime
				// 180, which equals maxTime, so progress restarts at 0, CP becomes 11 and is saved
				// under "CP_NOW".
				if (tPassageTime == maxTime)
				{
					// cp増加
					tPassageTime = 0;

					var tmpCp = this.nowCp;
					if (tmpCp < maxCp)
					{
						tmpCp++;
					}
					// setFarmCpNow plays the wave effect whenever the value changes, so each
					// refill is shown the same way as a spend.
					this.setFarmCpNow(tmpCp);

					PreviewLabs.PlayerPrefs.SetString("CP_NOW", "" + tmpCp);
				}
			}
			// Runs every second whatever branch was taken, storing the new progress back into
			// passageTime and redrawing the "/max(m:ss)" label.
			this.setFarmCpMaxWithTime(this.maxCp, tPassageTime, this.maxTime);
		}

		// Hardware Back and Menu keys are only checked on Android and only while no loading layer
		// is shown.
		if (UnityEngine.Application.platform == RuntimePlatform.Android && SceneManager.Instance.hasLayerNowLoading() == false)
		{
			GameObject parent = this.transform.parent.gameObject;
			LayerFarmStableStatus script = parent.GetComponent<LayerFarmStableStatus>();

			// Keys are ignored while the shared touch guard counter is non-zero or the parent
			// stable status reports a touch guard.
			if (0 == DataManager.Instance.touchGuardCount && script.isTtouchGuard() == false)
			{
				if (Input.GetKeyUp(KeyCode.Escape))
				{
					// Back closes an open sub-menu first; only with no sub-menu open does it act
					// like the on-screen back button.
					if(flagSubMenu == false)
					{
						this.pushButtonBack();
					}
					else
					{
						this.closeSubMenu();
					}
				}
				if (Input.GetKeyUp(KeyCode.Menu))
				{
					this.pushButtonMenu();
				}
			}
		}

		// The notice text is recomputed when the wall-clock minute differs from the last check, so
		// expired entries are dropped within about a minute; onlineRaceInfoCheckTime of -1 forces
		// the first check.
		if (onlineRaceInfoList != null) {
			if (onlineRaceInfoList.Count > 0) {
				DateTime dt = DateTime.Now;
				if (onlineRaceInfoCheckTime != dt.Minute)
				{
					onlineRaceInfoCheckTime = dt.Minute;
					setOnlineRaceInfoText();
				}
			}
		}
	}

	/// <summary>
	/// 終了
	/// </summary>
	void OnDestroy()
	{
		ResolutionSupport.clearAnchorUp(this.panelAnchorUp);
		ResolutionSupport.clearAnchorBottom(this.panelAnchorBottom);
	}

	/// <summary>
	/// イベント管理アトラスの解放
	/// </summary>
	public void clearEventIcon()
	{
		// Only drops the reference, so the next EVENT_NOTICE icon reloads the atlas bundle.
		this.eventAtlasObj = null;
	}

	/// <summary>
	/// インフォメーションアイコンの表示通知管理-全消去
	/// </summary>
	public void clearInfoIcon(GameObject parentObj)
	{
		this.farmEventIconManager.setClearFlagIcon(parentObj);
	}

	/// <summary>
	/// インフォメーションアイコンの登録
	/// </summary>
	public void entryInfoIcon(Hashtable table, GameObject parentObj)
	{
		GameObject resultObj = null;
		// The table's "id" and "news_count" values are parsed as integers, so both keys must exist
		// and hold numeric text or the parse throws.
		FarmEventIconManager.ICON_TYPE iconType = (FarmEventIconManager.ICON_TYPE)int.Parse(table["id"].ToString());
		var iconAnnouncementCount = int.Parse(table["news_count"].ToString());
	
		// A null result means no icon object was produced, and nothing further is done for this
		// entry.
		resultObj = this.farmEventIconManager.entryIcon(iconType, iconAnnouncementCount, parentObj, table); 
		if (resultObj != null)
		{
			if (iconType == FarmEventIconManager.ICON_TYPE.EVENT_NOTICE)
			{
				// お知らせ
				if (eventAtlasObj == null)
				{
					// お知らせイベント用アトラスが必要
					ArrayList eventIconList = new ArrayList();
					eventIconList.Add(resultObj);
					eventIconList.Add(table);
					AssetBundleManager.Instance.loadAssetBundle("CommonEventAtlas", eventIconList, this.gameObject, "loadEventAtlasCallBack");
					// Pairs with nowLoadingEnd in loadEventAtlasCallBack; while it is active the
					// calendar guard does not count down and the guarded buttons and Android keys
					// are ignored.
					SceneManager.Instance.nowLoadingStart();
				}
				else
				{
					// アイコン情報更新
					eventIconUpdateAtlas(resultObj, table);
				}
			}
		}
	}

	/// <summary>
	/// ガチャボタン作成処理
	/// </summary>
	public void createGash(GameObject parentObj )
	{
		this.farmEventIconManager.CreateGashPaymentButton(parentObj);
	}

	/// <summary>
	/// オーバーコピー表示解除
	/// </summary>
	public void overClearIcon(GameObject parentObj)
	{
		this.farmEventIconManager.overClearIcon(parentObj);
	}
	
	/// <summary>
	/// ガシャボタン押下時
	/// </summary>
	public void pushFarmGash(GameObject obj)
	{
		// The invite id comes from stored prefs; with none stored, the press only logs and no
		// payment view is opened.
		string invite_id = PreviewLabs.PlayerPrefs.GetString ("INVITE_ID", string.Empty);
		UnityEngine.Debug.Log ("Gash Payment Clicked with inviteId=" + invite_id);
		if (invite_id != string.Empty) {
			// This object's name is passed along with the invite id; OnGashPurchaseSuccess and
			// OnGashPurchaseFail take the purchase result as a JSON string.
			GashPurchase.GashPaymentWebView(this.name, invite_id);
		}
	}

	public void OnGashPurchaseSuccess(string json)
	{
		UnityEngine.Debug.Log ("OnGashPurchaseSuccess.");

		// Each listed field is read from the JSON with GetField and its string value taken; they
		// are forwarded unchanged with the platform and device ids to the billing-complete
		// request.
		JSONObject jsonObject = new JSONObject (json);
		var state = jsonObject.GetField ("state").str;
		var tpId = jsonObject.GetField ("tpid").str;
		var code = jsonObject.GetField ("code").str;
		var region = jsonObject.GetField ("region").str;
		var token = jsonObject.GetField ("token").str;
		var point = jsonObject.GetField ("point").str;
		var amount = jsonObject.GetField ("amount").str;
		var platformId = ConnectionData.getInstance ().getPlatformId ();
		var deviceId = ConnectionData.getInstance ().getDeviceId ();

		HttpConnectionGashBillingComplete complete = new HttpConnectionGashBillingComplete();
		complete.initSendData(platformId, deviceId, state, tpId, code, region, token, amount, point);
		// The server answer arrives in callBackFuncComplete through the connection layer.
		LayerConnection.ConnectionStart(complete, new HttpConnection.CallBack(callBackFuncComplete));      
	}

	/// <summary>
	/// Shows one of three dialogs: one when no result script is available, one when any of
	/// sequenceId, productId, transactionId or purchaseAt is empty, and one otherwise; the failure
	/// case uses the same three strings as OnGashPurchaseFail.
	/// </summary>
	public void callBackFuncComplete(HttpConnectionScriptBase _script)
	{
		UnityEngine.Debug.Log ("gash purchase callBackFuncComplete.");

		HttpConnectionGashBillingComplete script = (HttpConnectionGashBillingComplete)_script;
		if (null == script)
		{
			UnityEngine.Debug.Log ("gash purchase callBackFuncComplete script error.");
			NativeDiaLogObject.ShowDialog(Localiz.str[545], Localiz.str[546], Localiz.str[547]);
			return;
		}

		var sequenceId = script.sequenceId;
		var productId = script.productId;
		var transactionId= script.transactionId;
		var purchaseAt= script.purchaseAt;
		if ((sequenceId == string.Empty) || (productId == string.Empty) || (transactionId == string.Empty) || (purchaseAt == string.Empty))
		{
			UnityEngine.Debug.Log ("gash purchase callBackFuncComplete script error.");
			NativeDiaLogObject.ShowDialog(Localiz.str[548], Localiz.str[549], Localiz.str[550]);
			return;
		}

		NativeDiaLogObject.ShowDialog(Localiz.str[551], Localiz.str[552], Localiz.str[553]);
		return;
	}

	/// <summary>
	/// Shows the same dialog as the empty-field case of callBackFuncComplete, so both kinds of
	/// failure look alike to the player.
	/// </summary>
	public void OnGashPurchaseFail(string json)
	{
		UnityEngine.Debug.Log ("OnGashPurchaseFail with json: " + json);
		NativeDiaLogObject.ShowDialog(Localiz.str[548], Localiz.str[549], Localiz.str[550]);
	}


	/// <summary>
	/// インフォメーションボタン押下時の処理
	/// </summary>
	public void pushFarmeInfo(GameObject obj)
	{
		var parentName = obj.transform.parent.name;
		// The icon index is the two characters at positions 8 and 9 of the pressed button's parent
		// name; a shorter name or non-digits there make this throw.
		var indexStr = parentName.Substring(8, 2);
		var index = int.Parse(indexStr);

		// subMenu閉じる
		GameObject layFarmObj = this.transform.parent.gameObject;
		// The parent's swipe is cancelled even when the index has no icon item and the method
		// returns.
		layFarmObj.SendMessage("cancelSwipe");

		var iconItem = this.farmEventIconManager.getIconItem(index);
		if (iconItem == null)
		{
			return;
		}

		// The icon type is read again from the stored table, so it must hold "id" as a string; a
		// non-string value gives null and Parse throws.
		FarmEventIconManager.ICON_TYPE iconType = (FarmEventIconManager.ICON_TYPE)int.Parse(iconItem.table["id"] as string);
		switch(iconType)
		{
		// Each web-view branch fills the shared webView settings in DataManager and then disables
		// the current scene before pushing "sceneWebView", which reads those settings.
		case FarmEventIconManager.ICON_TYPE.INFORMATION:	// ｉインフォメーション
		{
			SoundManager.playSe(SoundManager.SE.OK, 1.0f);
			DataManager.Instance.webView.titlName = Localiz.str[266];	// "ｉインフォメーション";
			DataManager.Instance.webView.apps = "web";
			DataManager.Instance.webView.page = "news/index?platformid=" + UtilityProject.getPlatformId();
			DataManager.Instance.webView.buttonClose = true;
			DataManager.Instance.webView.buttonBack = true;
			SceneManager.Instance.disable();
			SceneManager.Instance.push("sceneWebView");
		}
		break;
		case FarmEventIconManager.ICON_TYPE.SECRETARY_MISSION: // 秘書ミッション
		{
			SoundManager.playSe(SoundManager.SE.OK, 1.0f);
			// The stored news count is passed to the mission dialog, opened on this object at
			// depth -30.
			var count = int.Parse(iconItem.table["news_count"] as string);
			DialogSecretaryMission.start(this.gameObject, -30, count);
		}
		break;
		case FarmEventIconManager.ICON_TYPE.EVENT_NOTICE: // イベント＆お知らせ
		{
			SoundManager.playSe(SoundManager.SE.OK, 1.0f);
			var launchUrl = iconItem.table["url"] as string;
			// The order of the checks matters: an url starting with "online" opens race type 2,
			// "ev_ghk_online" opens race type 9, and any other url is opened as a web page.
			if (launchUrl.StartsWith("online"))
			{
				// オンライン競馬
				DataManager.Instance.online_race_type = 2;
				SceneManager.Instance.disable();
				SceneManager.Instance.push("SceneOnlineRaceMain");
			}
			else if (launchUrl.StartsWith("ev_ghk_online"))
			{
				// イベントオンライン競馬
				DataManager.Instance.online_race_type = 9;
				SceneManager.Instance.disable();
				SceneManager.Instance.push("SceneOnlineRaceMain");
			}
			else
			{
				DataManager.Instance.webView.titlName = "";	// ここは未定
				DataManager.Instance.webView.apps = "web";
				DataManager.Instance.webView.page = launchUrl;
				DataManager.Instance.webView.buttonClose = true;
				DataManager.Instance.webView.buttonBack = true;
				SceneManager.Instance.disable();
				SceneManager.Instance.push("sceneWebView");
			}
			
		}
		break;
		case FarmEventIconManager.ICON_TYPE.PRESENT: // プレゼントボックス
		{
			SoundManager.playSe(SoundManager.SE.OK, 1.0f);
			DataManager.Instance.webView.titlName = Localiz.str[784];
			DataManager.Instance.webView.apps = "web";
			DataManager.Instance.webView.page = "present/index";
			DataManager.Instance.webView.buttonClose = true;
			DataManager.Instance.webView.buttonBack = true;
			SceneManager.Instance.disable();
			SceneManager.Instance.push("sceneWebView");
		}
		break;
		case FarmEventIconManager.ICON_TYPE.FIRST_PURCHASE: // 販売促進
		{
			SoundManager.playSe(SoundManager.SE.OK, 1.0f);
			DataManager.Instance.webView.titlName = Localiz.str[45];	// 販売促進
			DataManager.Instance.webView.apps = "web";
			DataManager.Instance.webView.page = "payment/index";
			DataManager.Instance.webView.buttonClose = true;
			DataManager.Instance.webView.buttonBack = true;
			SceneManager.Instance.disable();
			SceneManager.Instance.push("sceneWebView");
		}
		break;
		case FarmEventIconManager.ICON_TYPE.NEWSPAPER: // 競馬新聞
		{
			SoundManager.playSe(SoundManager.SE.OK, 1.0f);
			DataManager.Instance.webView.titlName = Localiz.str[835];	// 競馬新聞
			DataManager.Instance.webView.apps = "web";
			DataManager.Instance.webView.page = "racingnews/index";
			DataManager.Instance.webView.buttonClose = true;
			DataManager.Instance.webView.buttonBack = true;
			SceneManager.Instance.disable();
			SceneManager.Instance.push("sceneWebView");
		}
		break;
		}
	}

	/// <summary>
	/// メールを既読通知したときの戻り値受取り
	/// </summary>
	private void recvReadCallBack(HttpConnectionScriptBase script)
	{
	}

	/// <summary>
	/// コメントが全ていなくなった後の処理
	/// </summary>
	private void recvFinishCallBack(HttpConnectionScriptBase script)
	{
	}
	
	/// <summary>
	/// イベント管理アトラスの読込み完了時の呼び出し
	/// </summary>
	private void loadEventAtlasCallBack(ArrayList paraList)
	{
		// The list holds the icon and table added in entryInfoIcon, and the loaded bundle in the
		// third slot.
		var obj = (GameObject)paraList[0];
		var table = (Hashtable)paraList[1];
		AssetBundle bundle = (AssetBundle)paraList[2];
		// The atlas is stored in eventAtlasObj so later EVENT_NOTICE icons skip loading and go
		// straight to eventIconUpdateAtlas.
		eventAtlasObj = (GameObject)bundle.Load("commonEventAtlas", typeof(GameObject));
		eventIconUpdateAtlas(obj, table);

		SceneManager.Instance.nowLoadingEnd();
	}
	
	/// <summary>
	/// イベント管理アトラスの表示アイコン変更
	/// </summary>
	private void eventIconUpdateAtlas(GameObject obj, Hashtable table)
	{
		// A missing or empty "image" entry falls back to the "eventNoticeIcon" sprite.
		var imgID = (string)table["image"];
		if (imgID == null || imgID == string.Empty)
		{
			imgID = "eventNoticeIcon";
		}

		// アトラス画像を変更
		GameObject spriteObj = obj.transform.FindChild("Button/Background").gameObject;
		// The sprite is searched for in the loaded event atlas, so this must run after
		// eventAtlasObj is set.
		NGUISupport.changeSpriteImage(spriteObj, imgID, eventAtlasObj);
		// サイズ変更
		if ((int)table["size"] == 1)
		{
			spriteObj.transform.localScale = new Vector3(88, 88, 1);
		}
		else
		{
			spriteObj.transform.localScale = new Vector3(169, 88, 1);
		}
	}
	
	/// <summary>
	/// メダル数全角変換
	/// </summary>
	public void setFarmMedal(string str)
	{
		GameObject label = panelAnchorUp.transform.FindChild("StatusBar/Label(FarmCountMedal)").gameObject;
		UILabel uiLabel = label.GetComponent<UILabel>();
		// The given text is shown as is, followed by a localized suffix.
		uiLabel.text = str + Localiz.str[269];
	}
	
	/// <summary>
	/// お小遣い全角変換
	/// </summary>
	public void setFarmShell(string str)
	{
		// The text must parse as an int; getShellString with true builds the shown string from the
		// number.
		int num = int.Parse(str);
		string convertStr = UtilityProject.getShellString(num, true);
		GameObject label = panelAnchorUp.transform.FindChild("StatusBar/Label(FarmCountShell)").gameObject;
		UILabel uiLabel = label.GetComponent<UILabel>();
		uiLabel.text = convertStr;
	}
	
	/// <summary>
	/// ニンジンの現在の数
	/// </summary>
	public void setFarmCpNow(int nowCp)
	{
		// cpが変化したときはエフェクト表示
		if (this.nowCp != nowCp)
		{
			this.actionpointDecEffectStart();
		}
		
		this.nowCp = nowCp;
		GameObject label = panelAnchorUp.transform.FindChild("Calendar/Label(FarmCpNow)").gameObject;
		UILabel uiLabel = label.GetComponent<UILabel>();
		uiLabel.text = "" + nowCp;
	}

	/// <summary>ニンジンの現在の数</summary>
	public int getFarmCpNow()
	{
		return this.nowCp;
	}
	
	/// <summary>
	/// 最大ニンジンの数　"/21(0:00)"
	/// </summary>
	public void setFarmCpMaxWithTime(int maxCp, int passageTime, int maxTime)
	{
		// These three fields are also the state Update advances each second, so calling this from
		// outside resets the refill timer.
		this.maxCp = maxCp;
		this.passageTime = passageTime;
		this.maxTime = maxTime;

		string str = "/" + maxCp + "(";
		// Despite its name this is the remaining time in seconds, shown as m:ss: maxTime 300 and
		// passageTime 75 leave 225, giving "/48(3:45)" when maxCp is 48.
		int minute = (maxTime - passageTime);
		str += (minute / 60).ToString("D1") + ":";
		str += (minute % 60).ToString("D2") + ")";

		GameObject label = panelAnchorUp.transform.FindChild("Calendar/Label(FarmCp)").gameObject;
		UILabel uiLabel = label.GetComponent<UILabel>();
		uiLabel.text = str;
	}
	
	/// <summary>
	/// ゲームストーリー年数
	/// </summary>
	public void setFarmYear(int num)
	{
		// Zero or negative years are not shown; the label keeps its old text and an error is
		// logged.
		if (num > 0)
		{
			GameObject label = panelAnchorUp.transform.FindChild("Calendar/Label(FarmYearCount)").gameObject;
			UILabel uiLabel = label.GetComponent<UILabel>();
			uiLabel.text = "" + num + Localiz.str[270];
			
		}
		else
		{
			UtilityFunction.errorLog("[LayerFarmMenu::setFarmYear] num = " + num);
		}
	}
	
	/// <summary>
	/// ゲームストーリー月日表示
	/// </summary>
	public void setFarmMonth(int num)
	{
		// Only months 1 to 12 are accepted; for example 3 starts the page-flip animation and sets
		// the button image to "FarmCalendarMonth03".
		if ((1 <= num) && (12 >= num))
		{
			GameObject spriteObj = panelAnchorUp.transform.FindChild("Calendar/Panel/Sprite(CalenderAnime)").gameObject;
			this.calendarAnimeMonthStart(spriteObj);
			
			GameObject buttonObj = panelAnchorUp.transform.FindChild("Calendar/Image Button(FarmCalendarMonth)").gameObject;
			string subname = string.Format("FarmCalendarMonth{0:D2}", num);
			NGUISupport.changeButtonImage(buttonObj, subname);
		}
		else
		{
			UtilityFunction.errorLog("[LayerFarmMenu::setFarmMonth] num = " + num);
		}
	}
	
	/// <summary>
	/// ナビメッセージを更新
	/// </summary>
	public void setNaviString(string str)
	{
		infoWindow.setText(str);
	}
	
	/// <summary>
	/// ナビ文言を返す
	/// </summary>
	public string getNaviString()
	{
		return infoWindow.getText();
	}

	/// <summary>
	/// 競馬のお知らせ文言を設定する ※構造情報はplayerNoticeに記載
	/// </summary>
	public void setOnlineRaceInfo(ArrayList infoList)
	{
		// Clearing the window text makes setOnlineRaceInfoText treat the display as empty and show
		// the first entry at once, and -1 resets the per-minute check in Update.
		onlineRaceInfoList = infoList;
		onlineRaceInfoCheckTime = -1;
		onlineRaceInfoWindow.setText (string.Empty);
		setOnlineRaceInfoText ();
	}
	
	/// <summary>
	/// Works only on the first list entry: type "2" shows a fixed localized text; other types are
	/// dropped once their time has passed, and the next remaining entry is shown.
	/// </summary>
	private void setOnlineRaceInfoText()
	{
		if (onlineRaceInfoList == null)
		{
			return;
		}

		if (onlineRaceInfoList.Count == 0)
		{
			return;
		}

		var ht = (Hashtable)onlineRaceInfoList [0];
		// Any type other than "2" needs a "time" value that parses with dateFormat, or Parse
		// throws.
		if ((string)ht ["type"] != "2") {
			bool nextFlag = false;
			DateTime dt = DateTime.Parse (ht ["time"] as string, dateFormat);
			DateTime now = DateTime.Now;
			if (dt <= now) {
				// 時間なので削除し、表示を消去する
				onlineRaceInfoList.RemoveAt (0);
				// A single space is set rather than an empty string; nextFlag is already true, and
				// if the list is now empty the space stays shown.
				onlineRaceInfoWindow.setText (" ");
				nextFlag = true;
			}

			var tmpStr = onlineRaceInfoWindow.getText ();
			if (tmpStr.CompareTo (String.Empty) == 0) {
				nextFlag = true;
			}

			if ((nextFlag == true) && (onlineRaceInfoList.Count > 0)) {
				ht = (Hashtable)onlineRaceInfoList [0];
				dt = DateTime.Parse (ht ["time"] as string, dateFormat);
				string str = string.Empty;
				// Example: a time of 14:05 with type "0" and a name gives "14:05 name"; any other
				// type gets a localized text in place of the name.
				str += dt.Hour.ToString ("D2") + ":" + dt.Minute.ToString ("D2");
				if ((string)ht ["type"] == "0") {
					str += " " + (string)ht ["name"];
				} else {
					str += Localiz.str [271];
				}
				onlineRaceInfoWindow.setText (str);
			}
		} else {
			onlineRaceInfoWindow.setText(Localiz.str[272]);
		}
	}

	/// <summary>
	/// 見た目を変える
	/// </summary>
	public void setOnlineRaceFlag(bool flag)
	{
		onlineRaceFlag = flag;
		// The race button's background widget is shown grey (0.5) when no race is open and at full
		// colour when one is; pushButtonRace reads the same flag.
		GameObject raceButtonSpriteObj = panelAnchorBottom.transform.FindChild("Button(Race)/Background").gameObject;
		UIWidget widget = raceButtonSpriteObj.GetComponent<UIWidget>();

		if (widget)
		{
			if (flag == false)
			{
				widget.color = new Color(0.5f, 0.5f, 0.5f);
			}
			else
			{
				widget.color = new Color(1.0f, 1.0f, 1.0f);
			}
		}
	}
	
	/// <summary>
	/// カレンダーの月ボタン
	/// </summary>
	public void pushButtonCalendarMonth()
	{
		// Needs the guard at exactly zero and no loading layer; on success it re-arms the 15-frame
		// guard so repeated taps cannot advance twice.
		if ((this.calenderGuardTime == 0) &&
		    (SceneManager.Instance.hasLayerNowLoading() == false))
		{
			SoundManager.playSe(SoundManager.SE.OK, 1.0f);
			this.calenderGuardTime = CALENDER_GUARD_TIME;

			// 何週先読み込むか
			sendNextWeekCount =  1;

			GameObject parent = this.transform.parent.gameObject;
			LayerFarmStableStatus script = parent.GetComponent<LayerFarmStableStatus>();
			// checkImportantMonth returns -1 when nothing blocks the advance; any other value
			// indexes horseData.
			int idx = script.checkImportantMonth();

			if (idx == -1)
			{
				// With the stored flag at 0 the player must confirm through a dialog whose OK path
				// is callBackCalenderFunc; with its default of 1 the week advances at once and the
				// sub-menu is closed.
				int flag = PreviewLabs.PlayerPrefs.GetInt("PASS_MONTH_NOTICE_FLAG", 1);
				if (flag == 0)
				{
					var str = Localiz.str[837];
					Dialog.start (this.gameObject, -30, Dialog.STYLE.OK_NG, str, "callBackCalenderFunc", null);
				}
				else
				{
					parent.SendMessage("sendNextWeek", sendNextWeekCount);

					// subMenu閉じる
					this.closeSubMenu();
					GameObject parent2 = this.transform.parent.gameObject;
					parent2.SendMessage("cancelSwipe");
					
				}
			}
			else
			{
				// お気に入り馬タイムアウト
				int butsumeiId = script.horseData[idx].Status.Id;
				// The flagged horse is selected before the dialog opens, and the dialog's OK still
				// advances the week through callBackCalenderFunc.
				script.goSelectHorse(butsumeiId);
				var str = Localiz.str[725];
				Dialog.start (this.gameObject, -30, Dialog.STYLE.OK_NG, str, "callBackCalenderFunc", null);
			}
		}
	}

	/// <summary>
	/// トロフィーボタン
	/// </summary>
	public void pushButtonTrophy()
	{
		// Uses the same calendar guard and loading check as the month button, so the trophy page
		// cannot open during a calendar update.
		if ((this.calenderGuardTime <= 0) &&
		    (SceneManager.Instance.hasLayerNowLoading() == false))
		{
			SoundManager.playSe(SoundManager.SE.OK, 1.0f);

			// subMenu閉じる
			this.closeSubMenu();
			GameObject parent2 = this.transform.parent.gameObject;
			parent2.SendMessage("cancelSwipe");

			DataManager.Instance.webView.titlName = Localiz.str[359];
			DataManager.Instance.webView.apps = "web";
			DataManager.Instance.webView.page = "status/exhibitionroom";
			DataManager.Instance.webView.buttonClose = true;
			DataManager.Instance.webView.buttonBack = true;
			SceneManager.Instance.disable();
			SceneManager.Instance.push("sceneWebView");
		}
	}

	/// <summary>
	/// SNSボタン
	/// </summary>
	public void pushButtonSns()
	{
		if ((this.calenderGuardTime <= 0) &&
		    (SceneManager.Instance.hasLayerNowLoading() == false))
		{
			SoundManager.playSe(SoundManager.SE.OK, 1.0f);
			SceneManager.Instance.disable();
			SceneManager.Instance.push("SceneSns");
		}
	}

	/// <summary>
	/// カレンダーの月 前週表示中に前週に表示して処理用（選択肢）
	/// </summary>
	private void callBackCalenderFunc(Dialog.BUTTON type)
	{
		// Only OK advances; any other button leaves the week unchanged.
		if (type == Dialog.BUTTON.OK)
		{
			// 読み込む
			GameObject parent = this.transform.parent.gameObject;
			parent.SendMessage("sendNextWeek", sendNextWeekCount);
		}
	}

	public void calendarUpdate()
	{
		GameObject parent = this.transform.parent.gameObject;
		LayerFarmStableStatus script = parent.GetComponent<LayerFarmStableStatus>();
		// Calls the parent directly with 0 weeks rather than through SendMessage.
		script.sendNextWeek (0);
	}
	
	/// <summary>
	/// カレンダーのニンジン
	/// </summary>
	public void pushButtonCalendarCp()
	{
		// subMenu閉じる
		this.closeSubMenu();
		GameObject parent2 = this.transform.parent.gameObject;
		parent2.SendMessage("cancelSwipe");
	}
	
	/// <summary>
	/// 下メニュー 戻る
	/// </summary>
	public void pushButtonBack()
	{
		// Sound, sub-menu close and swipe cancel happen here; the actual back action is left to
		// the parent's pushButtonBack.
		if (this.touchIgnoreTime == 0)
		{
			SoundManager.playSe(SoundManager.SE.BACK, 1.0f);

			// subMenu閉じる
			this.closeSubMenu();
			GameObject parent2 = this.transform.parent.gameObject;
			parent2.SendMessage("cancelSwipe");

			GameObject parent = this.transform.parent.gameObject;
			parent.SendMessage("pushButtonBack");
		}
	}
	
	/// <summary>
	/// 下メニュー ショップ
	/// </summary>
	public void pushButtonShop()
	{
		if (this.touchIgnoreTime == 0)
		{
			// subMenu閉じる
			this.closeSubMenu();
			GameObject parent2 = this.transform.parent.gameObject;
			parent2.SendMessage("cancelSwipe");

			SoundManager.playSe(SoundManager.SE.OK, 1.0f);
			DataManager.Instance.webView.titlName = Localiz.str[273];	// "ショップ";
			DataManager.Instance.webView.apps = "web";
			DataManager.Instance.webView.page = "sale/index";
			DataManager.Instance.webView.buttonClose = true;
			DataManager.Instance.webView.buttonBack = true;
			SceneManager.Instance.disable();
			SceneManager.Instance.push("sceneWebView");
		}
	}

	/// <summary>
	/// 下メニュー ゴールドパス（馬券）
	/// </summary>
	public void pushButtonHorse()
	{
		if (this.touchIgnoreTime == 0)
		{
			// subMenu閉じる
			this.closeSubMenu();
			GameObject parent2 = this.transform.parent.gameObject;
			parent2.SendMessage("cancelSwipe");
			
			SoundManager.playSe(SoundManager.SE.OK, 1.0f);
			DataManager.Instance.webView.titlName = Localiz.str[274];	// "ゴールドパス(馬券)";
			DataManager.Instance.webView.apps = "web";
			DataManager.Instance.webView.page = "gacha/index";
			DataManager.Instance.webView.buttonClose = true;
			// Unlike the shop and info pages, this page and the two that follow open without a
			// back button.
			DataManager.Instance.webView.buttonBack = false;
			SceneManager.Instance.disable();
			SceneManager.Instance.push("sceneWebView");
		}
	}
	
	/// <summary>
	/// 下メニュー subメニューと解放ボタン
	/// </summary>
	public void pushButtonMenu()
	{
		if (this.touchIgnoreTime == 0)
		{
			SoundManager.playSe(SoundManager.SE.OK, 1.0f);
			if (flagSubMenu == false)
			{ 
				// The prefab is instantiated under the bottom anchor; Unity names the copy
				// "FarmSubMenu(Clone)", the name closeSubMenu and tweenFinishColor look up.
				var resourceObj = UnityEngine.Resources.Load("prefabs/layers/layerFarm/parts/FarmSubMenu") as GameObject;
				var obj = Instantiate(resourceObj) as GameObject;
				obj.transform.parent = this.transform.FindChild("Anchor(Bottom)");
				obj.transform.localScale = new Vector3(1, 1, 1);

				// Places the sub-menu at y = -311 and z = 10 inside the bottom anchor.
				var posY = -538 + 227; // これは固定値
				obj.transform.localPosition = new Vector3(0, posY, 10);

				flagSubMenu = true;
			}
			else
			{
				this.closeSubMenu();
			}

			GameObject parent2 = this.transform.parent.gameObject;
			parent2.SendMessage("cancelSwipe");
		}
	}

	/// <summary>
	/// 下メニュー 競馬場
	/// </summary>
	public void pushButtonRace()
	{
		if (this.touchIgnoreTime == 0)
		{
			// subMenu閉じる
			this.closeSubMenu();
			GameObject parent2 = this.transform.parent.gameObject;
			parent2.SendMessage("cancelSwipe");
			
			SoundManager.playSe(SoundManager.SE.OK, 1.0f);
			// onlineRaceFlag is set only by setOnlineRaceFlag; when false a comment box with a
			// localized text is shown on the top anchor at y = 700.
			if (onlineRaceFlag)
			{
				// 開催中
				DataManager.Instance.online_race_type = 3;
				SceneManager.Instance.disable();
				SceneManager.Instance.push("SceneOnlineRaceMain");
			}
			else
			{
				// 未開催の表示
				string[] comment = new string[] { Localiz.str[275] } ;
				GameObject dlg = Comment.start(this.panelAnchorUp, -150, comment, "common_message_face_0_0", true);
				dlg.transform.localPosition = new Vector3(0, 700, -150);
			}
		}
	}

	/// <summary>
	/// 下メニュー 勝勝GOLD交換
	/// </summary>
	public void pushButtonMedal()
	{
		if (this.touchIgnoreTime == 0)
		{
			SoundManager.playSe(SoundManager.SE.OK, 1.0f);

			// subMenu閉じる
			this.closeSubMenu();
			GameObject parent2 = this.transform.parent.gameObject;
			parent2.SendMessage("cancelSwipe");

			DataManager.Instance.webView.titlName = Localiz.str[276];	// "勝勝ゴールド獲得";
			DataManager.Instance.webView.apps = "web";
			DataManager.Instance.webView.page = "payment/index";
			DataManager.Instance.webView.buttonClose = true;
			DataManager.Instance.webView.buttonBack = false;
			SceneManager.Instance.disable();
			SceneManager.Instance.push("sceneWebView");
		}
	}

	/// <summary>
	/// 下メニュー あおいそらショップ
	/// </summary>
	public void pushButtonShell()
	{
		if (this.touchIgnoreTime == 0)
		{
			SoundManager.playSe(SoundManager.SE.OK, 1.0f);
			
			// subMenu閉じる
			this.closeSubMenu();
			GameObject parent2 = this.transform.parent.gameObject;
			parent2.SendMessage("cancelSwipe");
			
			DataManager.Instance.webView.titlName = Localiz.str[713];	// "あおいそらショップ";
			DataManager.Instance.webView.apps = "web";
			DataManager.Instance.webView.page = "shop/index?shop_type=2";
			DataManager.Instance.webView.buttonClose = true;
			DataManager.Instance.webView.buttonBack = false;
			SceneManager.Instance.disable();
			SceneManager.Instance.push("sceneWebView");
		}
	}
	
	/// <summary>
	/// subMenu閉じる
	/// </summary>
	public void closeSubMenu()
	{
		// flagSubMenu guards the lookup, so calling this with no sub-menu open does nothing.
		if (flagSubMenu == true)
		{
			// subMenuが開いているときは消去
			var targetObj = transform.FindChild(("Anchor(Bottom)/FarmSubMenu(Clone)")).gameObject;

			Destroy(targetObj);
			flagSubMenu = false;
		}
	}
	
	/// <summary>
	/// TweenColorが終わった時の関数
	/// </summary>
	public void tweenFinishColor(TweenColor col)
	{
		// Removes the sub-menu without checking flagSubMenu, so it is meant to run only while the
		// clone exists.
		GameObject obj = this.transform.FindChild("Anchor(Bottom)").gameObject;
		GameObject subMenuObj = obj.transform.FindChild("FarmSubMenu(Clone)").gameObject;
		Destroy(subMenuObj);
		flagSubMenu = false;
	}

	/// <summary>
	/// トロフィーとSNSの活性化設定をする
	/// </summary>
	/// <param name="activeFlag"> 活性化フラグ true: 表示、押下可 false: 表示、押下不可</param>
	public void changeEnableTrophyAndSnsIcon(bool activeFlag)
	{
		// Both buttons are looked up under the top anchor, and each is enabled or disabled only
		// when found.
		GameObject objSns = panelAnchorUp.transform.FindChild("SNS/Button(SNS)").gameObject;
		GameObject objTrophy = panelAnchorUp.transform.FindChild("Trophy/Button(Trophy)").gameObject;

		if (objSns)
		{
			NGUISupport.ButtonEnable(objSns, activeFlag);
		}
		if (objTrophy)
		{
			NGUISupport.ButtonEnable(objTrophy, activeFlag);
		}
	}

	/// <summary>
	/// SNSの活性化設定をする
	/// </summary>
	/// <param name="enableFlag"> 表示フラグ </param>
	public void activeSnsIcon(bool enableFlag)
	{
		GameObject objSns = panelAnchorUp.transform.FindChild("SNS/Button(SNS)").gameObject;
		if (objSns)
		{
			// This hides or shows the SNS button object itself, unlike
			// changeEnableTrophyAndSnsIcon, which keeps it visible and changes only whether it can
			// be pressed.
			objSns.SetActive(enableFlag);
		}
	}

	// -- 以下からprivate --

	/// <summary>
	/// カレンダアニメ　動き中
	/// </summary>
	private void calendarAnime()
	{
		string targetStr = string.Empty;

		// Each of frames 0 to 3 is held for three Update calls: the step sets CalendarTime to 2,
		// then two calls count it down to 0; starting from calendarAnimeMonthStart, the steps fire
		// on calls 1, 4, 7, 10 and 13.
		if (CalendarTime <= 0)
		{
			switch(CalendarStep)
			{
			case 0:
				targetStr = "FarmCalenderAnime" + CalendarStep;
				if (CalendarAnimeSprObj != null)
				{
					NGUISupport.changeSpriteImage(this.CalendarAnimeSprObj, targetStr);
					this.CalendarAnimeSprObj.transform.localPosition = new Vector3(0, 13, 0);
				}
				CalendarTime = CALENDAR_TIME_MAX;
				CalendarStep++;
				break;
				
			case 1:
				targetStr = "FarmCalenderAnime" + CalendarStep;
				if (CalendarAnimeSprObj != null)
				{
					NGUISupport.changeSpriteImage(this.CalendarAnimeSprObj, targetStr);
					this.CalendarAnimeSprObj.transform.localPosition = new Vector3(0, 13, 0);
				}
				CalendarTime = CALENDAR_TIME_MAX;
				CalendarStep++;
				break;
				
			case 2:
				targetStr = "FarmCalenderAnime" + CalendarStep;
				if (CalendarAnimeSprObj != null)
				{
					NGUISupport.changeSpriteImage(this.CalendarAnimeSprObj, targetStr);
					this.CalendarAnimeSprObj.transform.localPosition = new Vector3(0, 13, 0);
				}
				CalendarTime = CALENDAR_TIME_MAX;
				CalendarStep++;
				break;
				
			case 3:
				targetStr = "FarmCalenderAnime" + CalendarStep;
				if (CalendarAnimeSprObj != null)
				{
					NGUISupport.changeSpriteImage(this.CalendarAnimeSprObj, targetStr);
					this.CalendarAnimeSprObj.transform.localPosition = new Vector3(0, 13, 0);
				}
				CalendarTime = CALENDAR_TIME_MAX;
				CalendarStep++;
				break;
				
			// The last step puts back frame 0, moves the sprite to x = 300 and clears the flag,
			// step and sprite reference, so Update stops calling this.
			case 4:
				if (CalendarAnimeSprObj != null)
				{
					NGUISupport.changeSpriteImage(this.CalendarAnimeSprObj, "FarmCalenderAnime0");
					this.CalendarAnimeSprObj.transform.localPosition = new Vector3(300, 0, 0);
				}
				this.CalendarFlag = false;
				this.CalendarStep = 0;
				this.CalendarAnimeSprObj = null;
				break;
			}
		}
		else
		{
			CalendarTime--;
		}
	}

	/// <summary>
	/// カレンダアニメ スタート
	/// </summary>
	void calendarAnimeMonthStart(GameObject obj)
	{
		// CalendarTime starts at 0 so the first frame is set on the very next Update; calling this
		// again during an animation restarts it from step 0.
		CalendarAnimeSprObj = obj;
		CalendarTime = 0;
		CalendarFlag = true;
		CalendarStep = 0;
		
		NGUISupport.changeSpriteImage(this.CalendarAnimeSprObj, "FarmCalenderAnime0");
		this.CalendarAnimeSprObj.transform.localPosition = new Vector3(0, 13, 0);
	}

	/// <summary>
	/// ニンジン消費したら起動するイベント管理
	/// </summary>
	private void actionpointDecEffectStart()
	{
		// The wave effect is placed at a fixed spot in the top anchor and grows from scale 4 to 8
		// over 0.5 seconds.
		var pos = new Vector3(198f, 462, -1.0f);
		var from = new Vector3(4, 4, 1);
		var to = new Vector3(8, 8, 1);
		EffectManager.Instance.startEffect(EffectManager.TYPE.WAVE, pos, from, to, 0.5f, transform.FindChild("Anchor(Up)"), EffectManager.MODE.PLAY);
	}

	// 何週先読み込むかを返す
	public int getNextWeekCount()
	{
		// Returns the week count stored by the last accepted press of the calendar month button;
		// it is 0 until then.
		return sendNextWeekCount;
	}
}
