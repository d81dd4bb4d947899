/// <summary>
/// Drives the title screen from the start button through login and on to the next scene. Update is
/// a state machine keyed on step, and network callbacks and dialog callbacks move it forward. After
/// a start press it loads or creates the stored key pair and checks the app version. It then
/// fetches the asset bundle list, optionally clears an old cache and preloads bundles behind a
/// progress window. Finally it opens a session whose result picks the farm, take-over or setting
/// scene. The preload lists, the cancel flag and the window fields are shared between the list
/// callback and the preload steps.
/// </summary>
public class LayerTitle : LayerBase
{
	/// <summary>
	/// Bundle names whose list row starts with "1". These are preloaded in step 3 before the
	/// session starts.
	/// </summary>
	private System.Collections.ArrayList preLoadList = new System.Collections.ArrayList();

	/// <summary>
	/// Every bundle name from the list. Only step 16 preloads it, after the user accepts the
	/// full-download dialog.
	/// </summary>
	private System.Collections.ArrayList preLoadAllList = new System.Collections.ArrayList();

	/// <summary>
	/// Frame countdown for step 1. The value -1 means idle, and 2 means the key and version work
	/// runs on the second Update after it is set.
	/// </summary>
	private int gameStartWait = -1;

	/// <summary>
	/// State of the Update machine. 0 is idle on the title, and 100 has no case, so the machine
	/// stops there once the session request is out.
	/// </summary>
	private int step;

	private UnityEngine.Transform preLoadWindow;

	private UISlider preLoadSlider;

	private UILabel preLoadLabelPer;

	private UILabel preLoadLabel;

	/// <summary>
	/// Set by the preload window's button. It is read by steps 4 and 17 to end the preload early.
	/// </summary>
	private bool preLoadCancelFlag;

	private string appVersionUpdateUrl = string.Empty;

	private UnityEngine.GameObject panelAnchorUp;

	private UnityEngine.GameObject panelAnchorBottom;

	public bool enablesPushButtonStartFlg = true;

	/// <summary>
	/// Guards pushButtonStart so it does nothing until Start has found the anchors and rebuilt
	/// World.
	/// </summary>
	private bool isStartMethodCalled;

	private void Awake()
	{
		// Set on wake, before Start runs.
		DataManager.Instance.appInfo.informationFlag = true;
	}

	private void Start()
	{
		this.panelAnchorUp = base.transform.FindChild("AnchorUp").gameObject;
		this.panelAnchorBottom = base.transform.FindChild("AnchorBottom").gameObject;
		ResolutionSupport.entryAnchorUp(this.panelAnchorUp);
		ResolutionSupport.entryAnchorBottom(this.panelAnchorBottom);
		SoundManager.playBgm(SoundManager.BGM.TITLE, 1f, true);
		this.dispUiid();
		// Clears objects left over from earlier scenes, such as a tutorial instance or a race
		// camera component, before the title is shown.
		UnityEngine.GameObject gameObject = UnityEngine.GameObject.Find("Tutorial(Clone)");
		if (gameObject != null)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
		UnityEngine.GameObject gameObject2 = UnityEngine.GameObject.Find("Camera(3D)");
		if (gameObject2 != null && gameObject2.GetComponent<RaceOpeningCamera>())
		{
			UnityEngine.Object.Destroy(gameObject2.GetComponent<RaceOpeningCamera>());
		}
		UnityEngine.GameObject gameObject3 = UnityEngine.GameObject.Find("World");
		// Any existing World is destroyed and a fresh empty one named World is created. Destroy
		// takes effect at the end of the frame, so both can exist briefly within this frame.
		if (null != gameObject3)
		{
			UnityEngine.Object.Destroy(gameObject3);
			gameObject3 = null;
		}
		if (null == gameObject3)
		{
			gameObject3 = new UnityEngine.GameObject();
			gameObject3.name = "World";
		}
		UnityEngine.GameObject gameObject4 = UnityEngine.GameObject.Find("Label(ver)");
		if (gameObject4 != null)
		{
			UILabel component = gameObject4.GetComponent<UILabel>();
			component.text = "Version " + DataManager.Instance.appInfo.version;
		}
		UnityEngine.GameObject gameObject5 = UnityEngine.GameObject.Find("Label(InviteID)");
		if (gameObject5 != null)
		{
			UILabel component2 = gameObject5.GetComponent<UILabel>();
			// When no invite ID is stored, the label is blanked, so it never shows "ID:" alone.
			string @string = global::PreviewLabs.PlayerPrefs.GetString("INVITE_ID", string.Empty);
			if (@string != string.Empty)
			{
				component2.text = "ID:" + @string;
			}
			else
			{
				component2.text = string.Empty;
			}
		}
		gameObject4 = UnityEngine.GameObject.Find("Label(Quality)");
		if (gameObject4 != null)
		{
			UILabel component3 = gameObject4.GetComponent<UILabel>();
			component3.text = "quality = " + global::PreviewLabs.PlayerPrefs.GetInt("QUALITY_LV", -1);
		}
		gameObject4 = UnityEngine.GameObject.Find("Label(Market)");
		if (gameObject4 != null)
		{
			UILabel component4 = gameObject4.GetComponent<UILabel>();
			component4.text = "market = 2";
		}
		// Restores the normal sleep timeout. Step 1 later switches it to NeverSleep for the long
		// load.
		UnityEngine.Screen.sleepTimeout = UnityEngine.SleepTimeout.SystemSetting;
		this.isStartMethodCalled = true;
	}

	private void OnDestroy()
	{
		ResolutionSupport.clearAnchorUp(this.panelAnchorUp);
		ResolutionSupport.clearAnchorBottom(this.panelAnchorBottom);
		// Undoes the NeverSleep and long-loading flag set in step 1, in case the layer goes away
		// mid-load.
		UnityEngine.Screen.sleepTimeout = UnityEngine.SleepTimeout.SystemSetting;
		DataManager.Instance.longLoadingFlag = false;
	}

	private void Update()
	{
		switch (this.step)
		{
		case 0:
			// The Android back key quits the app only while idle on the title and while no loading
			// layer is up.
			if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
			{
				if (!SceneManager.Instance.hasLayerNowLoading())
				{
					if (UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.Escape))
					{
						UnityEngine.Application.Quit();
					}
				}
			}
			break;
		case 1:
			{
				// With a start value of 2, the first frame takes it to 1 and the second to 0,
				// which runs the block once and then parks the counter at -1.
				if (this.gameStartWait > 0)
				{
					this.gameStartWait--;
				}
				if (this.gameStartWait == 0)
				{
					this.gameStartWait = -1;
					UnityEngine.Screen.sleepTimeout = UnityEngine.SleepTimeout.NeverSleep;
					DataManager.Instance.longLoadingFlag = true;
					// Loads the stored public key and the digit-swapped private key. If either is
					// empty, a new pair is made and stored, with the private key passed through
					// encryption first.
					string text = global::PreviewLabs.PlayerPrefs.GetString("CNCT_DATA0", string.Empty);
					string text2 = global::PreviewLabs.PlayerPrefs.GetString("CNCT_DATA1", string.Empty);
					text2 = this.decryption(text2);
					if (text == string.Empty || text2 == string.Empty)
					{
						UnityEngine.Debug.Log("******** create RSA key ********");
						RSA.CreateKeys(out text, out text2);
						global::PreviewLabs.PlayerPrefs.SetString("CNCT_DATA0", text);
						global::PreviewLabs.PlayerPrefs.SetString("CNCT_DATA1", this.encryption(text2));
						global::PreviewLabs.PlayerPrefs.Flush();
					}
					ConnectionData connectionData = ConnectionData.getInstance();
					// Note the argument order: the private key goes first, then the public key.
					connectionData.setPrivateKeyAndPublicKey(text2, text);
					this.AppVersionCheckStart();
					// Ends the loading screen that pushButtonStart opened. The version check runs
					// through its own connection layer.
					SceneManager.Instance.nowLoadingEnd();
				}
				break;
			}
		case 2:
			// Reached from recvAssetBundleList. An old cache sends the flow to the clear-cache
			// dialog chain at step 10. Otherwise it goes straight to the required preload at step
			// 3.
			if (AssetBundleManager.Instance.checkExistOldCache())
			{
				this.step = 10;
			}
			else
			{
				this.step++;
			}
			break;
		case 3:
			// With no required bundles, preloading is skipped and the session request goes out at
			// once.
			if (this.preLoadList.Count > 0)
			{
				AssetBundleManager.Instance.preLoad(this.preLoadList);
				SceneManager.Instance.nowLoadingStart();
				UnityEngine.GameObject gameObject = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("prefabs/layers/layerTitle/parts/layerTitlePreLoadWindow"));
				this.preLoadWindow = gameObject.transform;
				this.preLoadWindow.parent = base.transform;
				this.preLoadWindow.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
				// The negative z places the window in front of the title UI.
				this.preLoadWindow.localPosition = new UnityEngine.Vector3(0f, 0f, -900f);
				this.preLoadSlider = this.preLoadWindow.FindChild("Progress Bar").gameObject.GetComponent<UISlider>();
				this.preLoadSlider.sliderValue = 0f;
				this.preLoadLabelPer = this.preLoadWindow.FindChild("Label(CountPer)").gameObject.GetComponent<UILabel>();
				this.preLoadLabelPer.text = "0%";
				this.preLoadLabel = this.preLoadWindow.FindChild("Label(Count)").gameObject.GetComponent<UILabel>();
				this.preLoadLabel.text = string.Empty;
				UILabel component = this.preLoadWindow.FindChild("Label(Main)").gameObject.GetComponent<UILabel>();
				component.text = Localiz.str[457];
				component = this.preLoadWindow.FindChild("Label(Sub)").gameObject.GetComponent<UILabel>();
				component.text = Localiz.str[458];
				UIButtonMessage component2 = this.preLoadWindow.FindChild("Button").GetComponent<UIButtonMessage>();
				component2.target = base.gameObject;
				component2.functionName = "pushButtonPreLoadCancel";
				this.step++;
			}
			else
			{
				this.sessionConnectionStart();
				this.step = 100;
			}
			break;
		case 4:
			{
				// AssetBundleManager counts down preLoadCount as bundles finish, so done is total
				// minus remaining. For example, 10 bundles with 4 left gives 6, so the labels read
				// "60%" and "6/10" and the slider sits at 0.6.
				int num = this.preLoadList.Count - AssetBundleManager.Instance.preLoadCount;
				this.preLoadLabelPer.text = string.Empty + 100 * num / this.preLoadList.Count + "%";
				this.preLoadLabel.text = string.Concat(new object[]
				{
					string.Empty,
					num,
					"/",
					this.preLoadList.Count
				});
				this.preLoadSlider.sliderValue = (float)num / (float)this.preLoadList.Count;
				// Cancel zeroes the manager's remaining count and treats the load as complete. The
				// same frame then tears down the window and starts the session.
				if (this.preLoadCancelFlag)
				{
					AssetBundleManager.Instance.preLoadCount = 0;
					num = this.preLoadList.Count;
				}
				if (num == this.preLoadList.Count)
				{
					UnityEngine.Object.Destroy(this.preLoadWindow.gameObject);
					this.preLoadWindow = null;
					SceneManager.Instance.nowLoadingEnd();
					this.sessionConnectionStart();
					this.step = 100;
				}
				break;
			}
		case 10:
			{
				// Steps 10 to 15 form a dialog chain. Each even step shows a dialog and moves to
				// the odd step, where nothing happens until the dialog callback advances the step
				// again.
				string str = Localiz.str[729];
				str += Localiz.str[730];
				Dialog.start(base.gameObject, -30f, Dialog.STYLE.OK, str, "callBackCacheClear", null);
				this.step++;
				break;
			}
		case 12:
			{
				string str2 = Localiz.str[731];
				Dialog.start(base.gameObject, -30f, Dialog.STYLE.OK, str2, "callBackCacheClearEnd", null);
				this.step++;
				break;
			}
		case 14:
			{
				string mes = Localiz.str[732];
				// The OK_NG dialog is answered in assetLoad. OK goes to step 16 for the full
				// preload, and any other answer falls back to the required preload at step 3.
				Dialog.start(base.gameObject, -300f, Dialog.STYLE.OK_NG, mes, "assetLoad", null);
				this.step++;
				break;
			}
		case 16:
			{
				AssetBundleManager.Instance.preLoad(this.preLoadAllList);
				SceneManager.Instance.nowLoadingStart();
				UnityEngine.GameObject gameObject2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("prefabs/layers/layerTitle/parts/layerTitlePreLoadWindow"));
				this.preLoadWindow = gameObject2.transform;
				this.preLoadWindow.parent = base.transform;
				this.preLoadWindow.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
				this.preLoadWindow.localPosition = new UnityEngine.Vector3(0f, 0f, -900f);
				this.preLoadSlider = this.preLoadWindow.FindChild("Progress Bar").gameObject.GetComponent<UISlider>();
				this.preLoadSlider.sliderValue = 0f;
				this.preLoadLabelPer = this.preLoadWindow.FindChild("Label(CountPer)").gameObject.GetComponent<UILabel>();
				this.preLoadLabelPer.text = "0%";
				this.preLoadLabel = this.preLoadWindow.FindChild("Label(Count)").gameObject.GetComponent<UILabel>();
				this.preLoadLabel.text = string.Empty;
				UILabel component3 = this.preLoadWindow.FindChild("Label(Main)").gameObject.GetComponent<UILabel>();
				component3.text = Localiz.str[395];
				component3 = this.preLoadWindow.FindChild("Label(Sub)").gameObject.GetComponent<UILabel>();
				component3.text = Localiz.str[396];
				// The full-download window moves its sub label. Unlike step 3, it also resets the
				// cancel flag, so an earlier cancel does not end this load.
				this.preLoadWindow.FindChild("Label(Sub)").localPosition = new UnityEngine.Vector3(0f, 52f, 0f);
				UIButtonMessage component4 = this.preLoadWindow.FindChild("Button").GetComponent<UIButtonMessage>();
				component4.target = base.gameObject;
				component4.functionName = "pushButtonPreLoadCancel";
				this.preLoadCancelFlag = false;
				this.step++;
				break;
			}
		case 17:
			{
				// Works the same as step 4 but over preLoadAllList.
				int num2 = this.preLoadAllList.Count - AssetBundleManager.Instance.preLoadCount;
				this.preLoadLabelPer.text = string.Empty + 100 * num2 / this.preLoadAllList.Count + "%";
				this.preLoadLabel.text = string.Concat(new object[]
				{
					string.Empty,
					num2,
					"/",
					this.preLoadAllList.Count
				});
				this.preLoadSlider.sliderValue = (float)num2 / (float)this.preLoadAllList.Count;
				if (this.preLoadCancelFlag)
				{
					AssetBundleManager.Instance.preLoadCount = 0;
					num2 = this.preLoadAllList.Count;
				}
				if (num2 == this.preLoadAllList.Count)
				{
					UnityEngine.Object.Destroy(this.preLoadWindow.gameObject);
					this.preLoadWindow = null;
					SceneManager.Instance.nowLoadingEnd();
					this.sessionConnectionStart();
					this.step = 100;
				}
				break;
			}
		}
	}

	public void pushButtonStart()
	{
		if (!this.isStartMethodCalled)
		{
			return;
		}
		if (!this.enablesPushButtonStartFlg)
		{
			return;
		}
		// Random.Range with int bounds excludes the upper bound. The result is 0 in 1 of 16
		// presses, which plays the breath sound, and the other 15 play the neigh.
		if (UnityEngine.Random.Range(0, 16) != 0)
		{
			SoundManager.playSe(SoundManager.SE.HORSE_NEIGH, 1f);
		}
		else
		{
			SoundManager.playSe(SoundManager.SE.HORSE_BREATH, 1f);
		}
		SceneManager.Instance.nowLoadingStart();
		// Starts step 1 and disables the button, so repeated presses cannot start a second login.
		this.gameStartWait = 2;
		this.step = 1;
		this.enablesPushButtonStartFlg = false;
	}

	private void recvAssetBundleList(HttpConnectionScriptBase script)
	{
		HttpConnectAssetBundleList httpConnectAssetBundleList = (HttpConnectAssetBundleList)script;
		DataManager.Instance.appInfo.appleCheckFlag = httpConnectAssetBundleList.appleCheckFlag;
		// The server can order a cache wipe before the list is applied.
		if (httpConnectAssetBundleList.clearFlag)
		{
			AssetBundleManager.Instance.clearCache();
		}
		string text;
		// When the MD5 check flag is set, the cached list is reused. If that cache holds one
		// character or less, it is emptied and step 1 runs again. Because getListCacheMD5 is then
		// read from an empty cache, the retry asks for a fresh list.
		if (httpConnectAssetBundleList.md5checkFlag)
		{
			text = AssetBundleManager.Instance.loadListCache();
			if (text.Length <= 1)
			{
				AssetBundleManager.Instance.saveListCache(string.Empty);
				this.gameStartWait = 2;
				this.step = 1;
				return;
			}
		}
		else
		{
			AssetBundleManager.Instance.saveListCache(httpConnectAssetBundleList.listString);
			text = httpConnectAssetBundleList.listString;
		}
		// Turns each literal backslash-n pair in the list text into a real newline before
		// splitting into rows.
		string input = System.Text.RegularExpressions.Regex.Replace(text, "\\\\n", "\n");
		string[] array = input.Split(new char[]
		{
			'\n'
		});
		AssetBundleManager.Instance.clearTable();
		this.preLoadList.Clear();
		this.preLoadAllList.Clear();
		string[] array2 = array;
		for (int i = 0; i < array2.Length; i++)
		{
			string text2 = array2[i];
			string[] array3 = text2.Split(new char[]
			{
				','
			});
			// Each row is read as flag,name,value. Rows with fewer than three fields are skipped,
			// and extra fields are ignored.
			if (3 <= array3.Length)
			{
				AssetBundleManager.Instance.setTable(array3[1], array3[2]);
				this.preLoadAllList.Add(array3[1]);
				if (array3[0].CompareTo("1") == 0)
				{
					this.preLoadList.Add(array3[1]);
				}
			}
		}
		this.step = 2;
	}

	private void sessionConnectionStart()
	{
		HttpConnection connection = LayerConnection.CreateSessionConnection(new HttpConnection.CallBack(this.SessionCheckCallBack));
		LayerConnection.ConnectionStart(connection);
	}

	public void SessionCheckCallBack(HttpConnectionScriptBase script)
	{
		HttpConnectionScriptSessionAuth httpConnectionScriptSessionAuth = (HttpConnectionScriptSessionAuth)script;
		string resultString = httpConnectionScriptSessionAuth._resultString;
		// Only "success" and "no_data" act. Any other result leaves the title in place with step
		// at 100.
		if (resultString.CompareTo("success") == 0)
		{
			SoundManager.nextBgm(SoundManager.BGM.FARM, 1f);
			SceneManager.Instance.changeScenePopWithPush("SceneFarm", true, true);
			global::PreviewLabs.PlayerPrefs.SetString("INVITE_ID", httpConnectionScriptSessionAuth.inviteId);
			global::PreviewLabs.PlayerPrefs.Flush();
		}
		if (resultString.CompareTo("no_data") == 0)
		{
			// With no account data on the server, these local settings are reset to 0 before
			// leaving the title.
			global::PreviewLabs.PlayerPrefs.SetInt("SOUND_MANAGER_FLAG_BGM", 0);
			global::PreviewLabs.PlayerPrefs.SetInt("SOUND_MANAGER_FLAG_SE", 0);
			global::PreviewLabs.PlayerPrefs.SetInt("SOUND_MANAGER_FLAG_ENV", 0);
			global::PreviewLabs.PlayerPrefs.SetInt("SOUND_MANAGER_FLAG_JINGLE", 0);
			global::PreviewLabs.PlayerPrefs.SetInt("TRAINING_FLAG_DIRECT", 0);
			global::PreviewLabs.PlayerPrefs.SetInt("GACHA_FLAG_DIRECT", 0);
			global::PreviewLabs.PlayerPrefs.SetInt("HORSE_MIX_FLAG_DIRECT", 0);
			global::PreviewLabs.PlayerPrefs.SetInt("PUSH_NOTIFICATION", 0);
			// When the appleCheckFlag from the list response is false, the user goes to take-over.
			// When it is true, the user goes to settings.
			if (!DataManager.Instance.appInfo.appleCheckFlag)
			{
				SceneManager.Instance.changeScenePopWithPush("SceneTakeOver", true, true);
			}
			else
			{
				SceneManager.Instance.changeScenePopWithPush("SceneSetting", true, true);
			}
		}
	}

	public void pushButtonUserReset()
	{
		UtilityFunction.debugLog("UIID-DELETE");
		// Deletes the UIID, then refreshes the label so it shows whatever getUIID returns
		// afterward.
		PluginManager.Instance.deleteUIID();
		this.dispUiid();
	}

	public void pushButtonAssetReset()
	{
		UtilityFunction.debugLog("Cache-DELETE");
		AssetBundleManager.Instance.clearCache();
	}

	public void pushButtonInformation()
	{
		SoundManager.playSe(SoundManager.SE.OK, 1f);
		DataManager.Instance.webView.titlName = Localiz.str[459];
		DataManager.Instance.webView.apps = "web";
		// The page path carries the platform ID and the same hard-coded version string that
		// AppVersionCheckStart sends.
		DataManager.Instance.webView.page = string.Concat(new object[]
		{
			"info_title/index?platformid=",
			UtilityProject.getPlatformId(),
			"&ver=",
			"1.2.7"
		});
		DataManager.Instance.webView.buttonClose = true;
		DataManager.Instance.webView.buttonBack = true;
		DataManager.Instance.webView.cookie = false;
		SceneManager.Instance.disable();
		SceneManager.Instance.push("sceneWebView");
	}

	public void pushButtonSupportWidget()
	{
		SoundManager.playSe(SoundManager.SE.OK, 1f);
		SceneManager.Instance.disable();
		SceneManager.Instance.push("SceneSupportWidget");
	}

	private void pushButtonPreLoadCancel()
	{
		this.preLoadCancelFlag = true;
	}

	private void dispUiid()
	{
		UnityEngine.GameObject gameObject = UnityEngine.GameObject.Find("Label(UIID)");
		if (gameObject != null)
		{
			UILabel component = gameObject.GetComponent<UILabel>();
			component.text = string.Empty + PluginManager.Instance.getUIID();
		}
	}

	private void AppVersionCheckStart()
	{
		HttpConnectionScriptAppVersionCheck httpConnectionScriptAppVersionCheck = new HttpConnectionScriptAppVersionCheck();
		// Sends the platform ID and a fixed version string. The reply is handled in
		// recvAppVersionCheck.
		httpConnectionScriptAppVersionCheck.initSendData(ConnectionData.getInstance().getPlatformId(), "1.2.7");
		HttpConnection.CallBack callback = new HttpConnection.CallBack(this.recvAppVersionCheck);
		LayerConnection.ConnectionStart(httpConnectionScriptAppVersionCheck, callback);
	}

	private void recvAppVersionCheck(HttpConnectionScriptBase script)
	{
		HttpConnectionScriptAppVersionCheck httpConnectionScriptAppVersionCheck = (HttpConnectionScriptAppVersionCheck)script;
		int result_type = httpConnectionScriptAppVersionCheck.result_type;
		string url = httpConnectionScriptAppVersionCheck.url;
		string resourceUrl = httpConnectionScriptAppVersionCheck.resourceUrl;
		int num = result_type;
		switch (num)
		{
		// Result 1 sets the API and resource domains and continues to the bundle list. Result 2
		// keeps the update URL for openAppUpdateSite and shows a dialog. Other results do nothing,
		// so the flow stops.
		case 1:
			ConnectionData.getInstance().setBaseDomain(url);
			ConnectionData.getInstance().setResourceBaseDomein(resourceUrl);
			this.AssetBundleListStart();
			break;
		case 2:
			this.appVersionUpdateUrl = url;
			Dialog.start(base.gameObject, -1f, Dialog.STYLE.OK, Localiz.str[460], "openAppUpdateSite", null);
			break;
		}
	}

	private void openAppUpdateSite()
	{
		UnityEngine.Application.OpenURL(this.appVersionUpdateUrl);
	}

	private void AssetBundleListStart()
	{
		// Sends the MD5 of the cached list. This presumably lets the server reply with
		// md5checkFlag set, so the cached list is reused as recvAssetBundleList handles it.
		string listCacheMD = AssetBundleManager.Instance.getListCacheMD5();
		HttpConnectAssetBundleList httpConnectAssetBundleList = new HttpConnectAssetBundleList();
		httpConnectAssetBundleList.initSendData(listCacheMD);
		HttpConnection.CallBack callback = new HttpConnection.CallBack(this.recvAssetBundleList);
		LayerConnection.ConnectionStart(httpConnectAssetBundleList, callback);
	}

	private string encryption(string str)
	{
		System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[0-9]");
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(str);
		char[] anyOf = new char[]
		{
			':',
			';',
			','
		};
		// Text containing ':', ';' or ',' yields an empty string. When that is stored, the next
		// start reads an empty key and makes a new pair.
		int num = str.IndexOfAny(anyOf);
		if (num != -1)
		{
			UnityEngine.Debug.Log("***** hit error char    idx -> " + num);
			return string.Empty;
		}
		int length = str.Length;
		// Each digit d is replaced in place by 9 - d, and all other characters stay the same. For
		// example, "a3b7" becomes "a6b2".
		for (int i = 0; i < length; i++)
		{
			char c = stringBuilder[i];
			if (regex.IsMatch(c.ToString()))
			{
				int num2 = int.Parse(c.ToString());
				string str2 = string.Empty + (9 - num2);
				// This replace is limited to one character at index i, so other copies of the same
				// digit are not touched.
				stringBuilder.Replace(c.ToString(), str2, i, 1);
			}
		}
		return stringBuilder.ToString();
	}

	private string decryption(string str)
	{
		System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[0-9]");
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(str);
		int length = str.Length;
		// Applies the same 9 - d swap. Doing it twice returns the original digit, so this undoes
		// encryption. For example, "a6b2" becomes "a3b7".
		for (int i = 0; i < length; i++)
		{
			char c = stringBuilder[i];
			if (regex.IsMatch(c.ToString()))
			{
				int num = int.Parse(c.ToString());
				string str2 = string.Empty + (9 - num);
				stringBuilder.Replace(c.ToString(), str2, i, 1);
			}
		}
		return stringBuilder.ToString();
	}

	private void callBackCacheClear(Dialog.BUTTON type)
	{
		// The OK on the first dialog clears the cache, then moves from step 11 to 12 for the
		// confirmation dialog.
		this.pushButtonAssetReset();
		this.step++;
	}

	private void callBackCacheClearEnd(Dialog.BUTTON type)
	{
		this.step++;
	}

	private void assetLoad(Dialog.BUTTON type)
	{
		// Any answer other than OK still preloads the required list through step 3.
		if (type == Dialog.BUTTON.OK)
		{
			this.step++;
		}
		else
		{
			this.step = 3;
		}
	}
}
