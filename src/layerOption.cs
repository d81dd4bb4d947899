/*
 * Runs an options screen. On start it paints each button from stored preferences and sends an
 * option-access request. Every press goes through pushButton, which changes preference values or
 * starts a server call and then redraws all buttons from the stored values. The cache-load button
 * opens a confirmation dialog, then assetLoad and recvAssetBundleList fill the asset table and
 * open a preload progress window, which Update drives through two steps until resident resources
 * finish. OnDestroy clears the anchors, flushes the preferences and restores the sleep timeout.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class layerOption : LayerBase {
	private GameObject panelAnchorBottom;
	private GameObject panelAnchorUp;
	private InfoWindow infoWindow;

	// プリロード関係
	private bool preLoadFlag;
	private Transform preLoadWindow;
	private UISlider preLoadSlider;
	private UILabel preLoadLabelPer;
	private UILabel preLoadLabel;
	/// <summary>
	/// Bundle names from the last asset-list response; its Count is the total behind the progress
	/// display, and it is never empty while preLoadFlag is true, so Update never divides by zero.
	/// </summary>
	private ArrayList preLoadList = new ArrayList();
	/// <summary>
	/// 0 while bundles download, 1 while waiting for resident resources; set back to 0 when the
	/// window closes.
	/// </summary>
	private int preLoadStep;
	/// <summary>
	/// Set by the window's cancel button and cleared whenever a new window opens; step 1 reads it
	/// again to choose the closing message.
	/// </summary>
	private bool preLoadCancelFlag;

	// プッシュ通知関係
	private bool pushDestroyFlag;
	
	void Start () {
		// Anchors are registered with ResolutionSupport here and cleared in OnDestroy;
		// panelAnchorUp must be set before updateButtonState runs, because most background lookups
		// search under it.
		panelAnchorBottom = transform.FindChild("Anchor(Bottom)").gameObject;
		panelAnchorUp = transform.FindChild("Anchor(Up)").gameObject;
		ResolutionSupport.entryAnchorBottom(panelAnchorBottom);
		ResolutionSupport.entryAnchorUp(panelAnchorUp);

		// インフォメーション
		GameObject obj = (GameObject)Instantiate(Resources.Load("prefabs/Common/CommonInfoWindow"));
		obj.transform.parent = panelAnchorUp.transform;
		obj.transform.localPosition = new Vector3(0.0f,379.0f,-1.0f);
		obj.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
		obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		infoWindow = obj.GetComponent<InfoWindow>();
		infoWindow.setText(Localiz.str[388]);
		
		updateButtonState();

		// ファームオプションアクセス
		HttpConnectionFarmOptionAccess connection = new HttpConnectionFarmOptionAccess();
		connection.initSendData();
		HttpConnection.CallBack cb = new HttpConnection.CallBack(recvOptionAccess);
		LayerConnection.ConnectionStart(connection, cb);
	}

	void recvOptionAccess(HttpConnectionScriptBase script) {
	}
	void recvOptionPushNotification(HttpConnectionScriptBase script) {
	}

	void OnDestroy() {
		ResolutionSupport.clearAnchorBottom(panelAnchorBottom);
		ResolutionSupport.clearAnchorUp(panelAnchorUp);
		// PlayerPrefs here is the PreviewLabs class through the alias at the top, so the changes
		// pushButton made are written out by this Flush.
		PlayerPrefs.Flush();
		// Restores the sleep setting in case the layer closes while a preload still holds
		// NeverSleep.
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}

	// Update is called once per frame
	void Update () {
		// While a preload runs, the Android back key is ignored; the else branch handles it only
		// when no preload is active.
		if(preLoadFlag == true) {
			switch(preLoadStep) {
			case 0:
				// Total minus the manager's pending count gives the finished count: with 40
				// bundles and 10 pending this is 30, shown as 75%, "30/40" and slider 0.75. The
				// percentage uses integer division, so 1 of 3 shows 33%.
				int loadCount = preLoadList.Count - AssetBundleManager.Instance.preLoadCount;
				preLoadLabelPer.text = string.Empty + ((100*loadCount)/preLoadList.Count) + "%";
				preLoadLabel.text = string.Empty + loadCount  + "/" + preLoadList.Count;
				preLoadSlider.sliderValue = (float)loadCount/(float)preLoadList.Count;
				// Cancelling zeroes the pending count and forces completion, so the same step-1
				// path runs and only the final message differs.
				if(preLoadCancelFlag == true) {
					AssetBundleManager.Instance.preLoadCount = 0;
					loadCount = preLoadList.Count;
				}
				if(loadCount == preLoadList.Count) {
					// Resident resources load only after every bundle counts as done; step 1 then
					// polls residentState.
					AssetBundleManager.Instance.loadResidentResource();
					preLoadStep ++;
				}
				break;
			case 1:
				// Removes the window, ends the loading state, clears the flags, restores sleep,
				// then shows an OK dialog whose text depends on whether the user cancelled.
				if(AssetBundleManager.Instance.residentState >= AssetBundleManager.RESIDENT_STATE.COMPLETE) {
					Destroy(preLoadWindow.gameObject);
					preLoadWindow = null;
					SceneManager.Instance.nowLoadingEnd();
					preLoadFlag = false;
					preLoadStep = 0;
					Screen.sleepTimeout = SleepTimeout.SystemSetting;
					DataManager.Instance.longLoadingFlag = false;
					string message = Localiz.str[389];
					if(preLoadCancelFlag == true) {
						message = Localiz.str[390];
					}
					Dialog.start(gameObject, (float)-30, Dialog.STYLE.OK, message, string.Empty, null);
				}
				break;
			}
		}
		else if(Application.platform == RuntimePlatform.Android) {
			if(Input.GetKeyUp(KeyCode.Escape)) {
				pushButtonClose();
			}
		}
	}

	/// <summary>
	/// Stored value 0 shows "ON" with the blue sprite, and any other value shows "OFF" with gray.
	/// Labels are found with GameObject.Find across the whole scene, while backgrounds are found
	/// under panelAnchorUp.
	/// </summary>
	void updateButtonState() {
		// サウンド
		int flag = 0;
		flag = PlayerPrefs.GetInt("SOUND_MANAGER_FLAG_BGM",0);
		UILabel label = GameObject.Find("Sound/Button(Bgm)/Label").gameObject.GetComponent<UILabel>();
		GameObject obj = panelAnchorUp.transform.FindChild("Sound/Button(Bgm)/Background").gameObject;
		if(flag == 0) {
			label.text = "ON";
			NGUISupport.changeSpriteImage(obj, "CommonButtonBlue");
		}
		else {
			label.text = "OFF";
			NGUISupport.changeSpriteImage(obj, "CommonButtonGray");
		}
		flag = PlayerPrefs.GetInt("SOUND_MANAGER_FLAG_SE",0);
		label = GameObject.Find("Sound/Button(Se)/Label").gameObject.GetComponent<UILabel>();
		obj = panelAnchorUp.transform.FindChild("Sound/Button(Se)/Background").gameObject;
		if(flag == 0) {
			label.text = "ON";
			NGUISupport.changeSpriteImage(obj, "CommonButtonBlue");
		}
		else {
			label.text = "OFF";
			NGUISupport.changeSpriteImage(obj, "CommonButtonGray");
		}
		
		// プッシュ通知
		if(pushDestroyFlag == false) {
			flag = PlayerPrefs.GetInt("PUSH_NOTIFICATION",0);
			label = GameObject.Find("push/Button(Push)/Label").gameObject.GetComponent<UILabel>();
			if(flag == 0) {
				label.text = "ON";
			}
			else {
				label.text = "OFF";
			}
		}

		// クイック設定
		flag = PlayerPrefs.GetInt("TRAINING_FLAG_DIRECT",0);
		label = GameObject.Find("3DEffect/Button(Training)/Label").gameObject.GetComponent<UILabel>();
		obj = panelAnchorUp.transform.FindChild("3DEffect/Button(Training)/Background").gameObject;
		if(flag == 0) {
			label.text = "ON";
			NGUISupport.changeSpriteImage(obj, "CommonButtonBlue");
		}
		else {
			label.text = "OFF";
			NGUISupport.changeSpriteImage(obj, "CommonButtonGray");
		}
		flag = PlayerPrefs.GetInt("GACHA_FLAG_DIRECT",0);
		label = GameObject.Find("3DEffect/Button(Gacha)/Label").gameObject.GetComponent<UILabel>();
		obj = panelAnchorUp.transform.FindChild("3DEffect/Button(Gacha)/Background").gameObject;
		if(flag == 0) {
			label.text = "ON";
			NGUISupport.changeSpriteImage(obj, "CommonButtonBlue");
		}
		else {
			label.text = "OFF";
			NGUISupport.changeSpriteImage(obj, "CommonButtonGray");
		}
		flag = PlayerPrefs.GetInt("HORSE_MIX_FLAG_DIRECT",0);
		label = GameObject.Find("3DEffect/Button(HorseMix)/Label").gameObject.GetComponent<UILabel>();
		obj = panelAnchorUp.transform.FindChild("3DEffect/Button(HorseMix)/Background").gameObject;
		if(flag == 0) {
			label.text = "ON";
			NGUISupport.changeSpriteImage(obj, "CommonButtonBlue");
		}
		else {
			label.text = "OFF";
			NGUISupport.changeSpriteImage(obj, "CommonButtonGray");
		}

		// パス月通知
		flag = PlayerPrefs.GetInt("PASS_MONTH_NOTICE_FLAG",0);
		label = GameObject.Find("Farm/Button(PassMonthNotice)/Label").gameObject.GetComponent<UILabel>();
		obj = panelAnchorUp.transform.FindChild("Farm/Button(PassMonthNotice)/Background").gameObject;
		if(flag == 0) {
			label.text = "ON";
			NGUISupport.changeSpriteImage(obj, "CommonButtonBlue");
		}
		else {
			label.text = "OFF";
			NGUISupport.changeSpriteImage(obj, "CommonButtonGray");
		}
		
		// 画質モード
		int qualityLv = PlayerPrefs.GetInt("QUALITY_LV",0);
		GameObject hImage = panelAnchorUp.transform.FindChild("3DQuality/Button(QualityFast)/Background").gameObject;
		GameObject nImage = panelAnchorUp.transform.FindChild("3DQuality/Button(QualityNormal)/Background").gameObject;
		GameObject lImage = panelAnchorUp.transform.FindChild("3DQuality/Button(QualityHeight)/Background").gameObject;
		switch(qualityLv) {
		case 0:
			NGUISupport.changeSpriteImage(hImage, "CommonButtonBlue");
			NGUISupport.changeSpriteImage(nImage, "CommonButtonGray");
			NGUISupport.changeSpriteImage(lImage, "CommonButtonGray");
			break;
		case 1:
			NGUISupport.changeSpriteImage(hImage, "CommonButtonGray");
			NGUISupport.changeSpriteImage(nImage, "CommonButtonBlue");
			NGUISupport.changeSpriteImage(lImage, "CommonButtonGray");
			break;
		case 2:
			NGUISupport.changeSpriteImage(hImage, "CommonButtonGray");
			NGUISupport.changeSpriteImage(nImage, "CommonButtonGray");
			NGUISupport.changeSpriteImage(lImage, "CommonButtonBlue");
			break;
		}

		GameObject btn = GameObject.Find("Button(ZaltevikId)/Label");
		label = btn.GetComponent<UILabel>();
		label.text = Localiz.str[391];
	}
	
	/// <summary>
	/// Picks the action by the pressed object's name. The toggles flip with 1 - value, so 0 becomes
	/// 1 and 1 becomes 0. The closing updateButtonState redraws every button after any press.
	/// </summary>
	void pushButton(GameObject btnObj) {
		SoundManager.playSe(SoundManager.SE.OK);
		
		int flag;
		SoundManager.BGM bgm;
		if(btnObj.name.CompareTo("Button(Bgm)") == 0) {
			flag = 1 - PlayerPrefs.GetInt("SOUND_MANAGER_FLAG_BGM",0);
			PlayerPrefs.SetInt("SOUND_MANAGER_FLAG_BGM",flag);
			// 0 means on, so the last recorded BGM resumes; otherwise the BGM fades out over 0.1
			// seconds.
			if(flag == 0) {
				bgm = SoundManager.getLastBgm();
				SoundManager.playBgm(bgm);
			}
			else {
				SoundManager.stopBgm(0.1f);
			}
		}
		if(btnObj.name.CompareTo("Button(Se)") == 0) {
			flag = 1 - PlayerPrefs.GetInt("SOUND_MANAGER_FLAG_SE",0);
			// The SE button also writes the same value to the ENV and JINGLE flags, so three sound
			// categories switch together.
			PlayerPrefs.SetInt("SOUND_MANAGER_FLAG_SE",flag);
			PlayerPrefs.SetInt("SOUND_MANAGER_FLAG_ENV",flag);
			PlayerPrefs.SetInt("SOUND_MANAGER_FLAG_JINGLE",flag);
		}
		if(btnObj.name.CompareTo("Button(Training)") == 0) {
			flag = 1 - PlayerPrefs.GetInt("TRAINING_FLAG_DIRECT",0);
			PlayerPrefs.SetInt("TRAINING_FLAG_DIRECT",flag);
		}
		if(btnObj.name.CompareTo("Button(Gacha)") == 0) {
			flag = 1 - PlayerPrefs.GetInt("GACHA_FLAG_DIRECT",0);
			PlayerPrefs.SetInt("GACHA_FLAG_DIRECT",flag);
		}
		if(btnObj.name.CompareTo("Button(HorseMix)") == 0) {
			flag = 1 - PlayerPrefs.GetInt("HORSE_MIX_FLAG_DIRECT",0);
			PlayerPrefs.SetInt("HORSE_MIX_FLAG_DIRECT",flag);
		}
		if(btnObj.name.CompareTo("Button(QualityFast)") == 0) {
			PlayerPrefs.SetInt("QUALITY_LV",0);
		}
		if(btnObj.name.CompareTo("Button(QualityNormal)") == 0) {
			PlayerPrefs.SetInt("QUALITY_LV",1);
		}
		if(btnObj.name.CompareTo("Button(QualityHeight)") == 0) {
			PlayerPrefs.SetInt("QUALITY_LV",2);
		}
		if(btnObj.name.CompareTo("Button(PassMonthNotice)") == 0) {
			flag = 1 - PlayerPrefs.GetInt("PASS_MONTH_NOTICE_FLAG",0);
			PlayerPrefs.SetInt("PASS_MONTH_NOTICE_FLAG",flag);
		}
		
		// The new value is stored locally first and then sent to the server, and
		// recvOptionPushNotification receives the reply.
		if(btnObj.name.CompareTo("Button(Push)") == 0) {
			flag = 1 - PlayerPrefs.GetInt("PUSH_NOTIFICATION",0);
			PlayerPrefs.SetInt("PUSH_NOTIFICATION",flag);
			
			// プッシュ通知Set
			HttpConnectionFarmOptionPushNotification connection = new HttpConnectionFarmOptionPushNotification();
			connection.initSendData(flag);
			HttpConnection.CallBack cb = new HttpConnection.CallBack(recvOptionPushNotification);
			LayerConnection.ConnectionStart(connection, cb);
		}

		if(btnObj.name.CompareTo("Button(ChacheLoad)") == 0) {
			// Only asks for confirmation; the download starts in assetLoad when the dialog returns
			// OK.
			Dialog.start(gameObject, (float)-300, Dialog.STYLE.OK_NG, Localiz.str[392], "assetLoad");
		}

		if(btnObj.name.CompareTo("Button(ZaltevikId)") == 0) {
			string uiid = PluginManager.Instance.getUIID();
			// Concatenating with string.Empty turns the platform id into a string for the
			// form-encoded POST body, such as uiid=abc&platform_id=2.
			string pfId = string.Empty + UtilityProject.getPlatformId();

			string postData = string.Format(
				"uiid={0}&platform_id={1}"
				,uiid
				,pfId);
			
			DataManager.Instance.webView.titlName = "繼承";
			DataManager.Instance.webView.apps     = "web";
			DataManager.Instance.webView.page     = "jmb/register";
			DataManager.Instance.webView.postData = postData;
			DataManager.Instance.webView.buttonClose = true;
			DataManager.Instance.webView.buttonBack = true;
			SceneManager.Instance.disable();
			SceneManager.Instance.push("sceneWebView");
		}
		
		updateButtonState();
	}

	void pushButtonClose() {
		SoundManager.playSe(SoundManager.SE.CLOSE);
		SceneManager.Instance.changeScenePopWithEnable(true, true);
	}
	
	void pushButtonPreLoadCancel() {
		preLoadCancelFlag = true;
	}

	/// <summary>
	/// Handles the answer to the cache-load prompt; any button other than OK does nothing.
	/// </summary>
	void assetLoad(Dialog.BUTTON type) {
		if(type == Dialog.BUTTON.OK) {
			UtilityFunction.debugLog("Cache-LOAD");
			HttpConnectAssetBundleList connection = new HttpConnectAssetBundleList();
			connection.initSendData("0");
			HttpConnection.CallBack cb = new HttpConnection.CallBack(recvAssetBundleList);
			LayerConnection.ConnectionStart(connection, cb);
		}
	}

	void attentionZaltevikIdPrevEntryDialogCallBack(Dialog.BUTTON type) {
	}

	/// <summary>
	/// Each escaped pair (a backslash followed by n) becomes a real newline before the text is
	/// split into lines. A line with at least three comma fields maps field 1 to field 2 in the
	/// manager's table and queues field 1 for preload. Shorter lines, such as a blank trailing one,
	/// are skipped.
	/// </summary>
	void recvAssetBundleList(HttpConnectionScriptBase script) {
		HttpConnectAssetBundleList connection = (HttpConnectAssetBundleList)script;
		
		string text = Regex.Replace(connection.listString , "\\\\n", "\n");
		string[] text2 = text.Split('\n');
		AssetBundleManager.Instance.clearTable();
		preLoadList.Clear();
		foreach(string str in text2) {
			string[] nameLine = str.Split(',');
			if(3 <= nameLine.Length) {
				AssetBundleManager.Instance.setTable(nameLine[1], nameLine[2]);
				preLoadList.Add(nameLine[1]);
			}
		}
		// With an empty list nothing is preloaded and no window appears, but the table has already
		// been cleared.
		if(0 < preLoadList.Count) {
			AssetBundleManager.Instance.preLoad(preLoadList);
			preLoadFlag = true;
			SceneManager.Instance.nowLoadingStart();
			
			// プレロード画面を表示
			GameObject obj = (GameObject)Instantiate(Resources.Load("prefabs/layers/layerTitle/parts/layerTitlePreLoadWindow"));
			preLoadWindow = obj.transform;
			preLoadWindow.parent = transform;
			preLoadWindow.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			preLoadWindow.localPosition = new Vector3(0.0f, 0.0f, -900.0f);
			preLoadSlider = preLoadWindow.FindChild("Progress Bar").gameObject.GetComponent<UISlider>();
			preLoadSlider.sliderValue = 0;
			preLoadLabelPer = preLoadWindow.FindChild("Label(CountPer)").gameObject.GetComponent<UILabel>();
			preLoadLabelPer.text = "0%";
			preLoadLabel = preLoadWindow.FindChild("Label(Count)").gameObject.GetComponent<UILabel>();
			preLoadLabel.text = string.Empty;
			UILabel label = preLoadWindow.FindChild("Label(Main)").gameObject.GetComponent<UILabel>();
			label.text = Localiz.str[395];
			label = preLoadWindow.FindChild("Label(Sub)").gameObject.GetComponent<UILabel>();
			label.text = Localiz.str[396];
			preLoadWindow.FindChild("Label(Sub)").localPosition = new Vector3(0.0f,52.0f,0.0f);
			
			// Rewires the window's button to pushButtonPreLoadCancel on this object and resets the
			// cancel flag, so an earlier cancel cannot end the new preload.
			UIButtonMessage bMessage = preLoadWindow.FindChild("Button").GetComponent<UIButtonMessage>();
			bMessage.target = gameObject;
			bMessage.functionName = "pushButtonPreLoadCancel";
			preLoadCancelFlag = false;

			label = preLoadWindow.FindChild("Button/Label").gameObject.GetComponent<UILabel>();
			label.text = Localiz.str[726];

			// Keeps the device awake during the download; Update step 1 and OnDestroy set it back
			// to SystemSetting.
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			DataManager.Instance.longLoadingFlag = true;
		}
	}

	/// <summary>
	/// Maps entry results "1" to "4" to fixed messages. Any other code is appended to a generic
	/// message followed by ")", so "7" gives str[401] + "7)". The buttons are redrawn after the
	/// dialog opens.
	/// </summary>
	void recvEntryZaltevikId(HttpConnectionScriptBase script) {
		HttpConnectionScriptEntryZaltevikId connection = (HttpConnectionScriptEntryZaltevikId)script;
		string message = string.Empty;
		string appstoreMessage = null;
		if(connection.entryResult.CompareTo("1") == 0) {
			message = Localiz.str[397];
		}
		else if(connection.entryResult.CompareTo("2") == 0) {
			message = Localiz.str[398];
		}
		else if(connection.entryResult.CompareTo("3") == 0) {
			message = Localiz.str[399];
		}
		else if(connection.entryResult.CompareTo("4") == 0) {
			message = Localiz.str[400];
		}
		else {
			message = Localiz.str[401] + connection.entryResult + ")";
		}
		Dialog.start(gameObject, (float)-50, Dialog.STYLE.OK, message, appstoreMessage);
		updateButtonState();
	}
	
	void callBackGoTitle() {
		SceneManager.Instance.pop();
		SceneManager.Instance.changeScenePopWithPush("SceneTitle", true, true);
	}

}
