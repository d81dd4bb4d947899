/*
 * Shows the chosen farm name and lets the player confirm it, or go back to edit the farm name,
 * harness or dress in the harness setting layer, found as a sibling by name. OK starts a
 * two-request chain: first a hash key is requested with the encoded public key, then the decrypted
 * key is stored and all farm settings are sent as URL-escaped JSON. The final reply picks the farm
 * scene or the title scene. Update keeps the bottom buttons disabled while the prompt is in its
 * touch state.
 */
using UnityEngine;


public class LayerSettingConfirmation : LayerSettingBase
{
	/// <summary>
	/// Last applied button state: 0 before the first call, 1 enabled, 2 disabled; it lets
	/// enableButton skip repeated work each frame.
	/// </summary>
	private int btnEnableState;

	private void Start()
	{
		init();

		GameObject o = panelAnchorBottom.transform.FindChild("Label(FarmName)").gameObject;
		UILabel l = o.GetComponent<UILabel>();
		l.text = scene.FarmName;

		string s = Localiz.str[434];
		string[] ss = new string[] { s };

		commentObj = Comment.start(panelAnchorUp, -1f, ss, "common_message_face_0_0", false);
		commentObj.transform.localPosition = new Vector3(0, 700, -1f);
		comment = commentObj.GetComponent<Comment>();
		comment.setWaitMode(Comment.WAIT_MODE.WINDOW);
		comment.clearBackGround();

		// Buttons start disabled; Update enables them once the prompt leaves its touch state.
		enableButton(false);
	}

	private void OnDestroy()
	{
		end();
	}

	private void Update()
	{
		if (!comment.isTouchState()) {
			enableButton(true);
		}
		else {
			enableButton(false);
		}

		// Androidのバックキーで戻る
		if (Application.platform == RuntimePlatform.Android) {
			if (!SceneManager.Instance.hasLayerNowLoading()) {
				if (Input.GetKeyUp(KeyCode.Escape)) {
					pushButtonReturn();
				}
			}
		}
	}

	public void pushButtonFarmName()
	{
		// The harness component is fetched before popLayer, then told to go back after this layer
		// has been popped.
		GameObject go = transform.parent.FindChild("layerSettingHarness(Clone)").gameObject;
		LayerSettingHarness settingHarnnes = go.GetComponent<LayerSettingHarness>();
		popLayer();
		settingHarnnes.backLayer();
	}

	public void pushButtonHarness()
	{
		GameObject go = transform.parent.FindChild("layerSettingHarness(Clone)").gameObject;
		LayerSettingHarness settingHarnnes = go.GetComponent<LayerSettingHarness>();
		settingHarnnes.changePhase(PHASE.MENKO);
		popLayer();
	}

	public void pushButtonDress()
	{
		GameObject go = transform.parent.FindChild("layerSettingHarness(Clone)").gameObject;
		LayerSettingHarness settingHarnnes = go.GetComponent<LayerSettingHarness>();
		settingHarnnes.changePhase(PHASE.DRESS_DESIGN);
		popLayer();
	}

	public void pushButtonOK()
	{
		CreateFarmCreateConnection();
	}

	public void pushButtonReturn()
	{
		GameObject go = transform.parent.FindChild("layerSettingHarness(Clone)").gameObject;
		LayerSettingHarness settingHarnnes = go.GetComponent<LayerSettingHarness>();
		// Return sends the harness layer to DRESS_DESIGN, the same as the dress button, then pops
		// this layer.
		settingHarnnes.changePhase(PHASE.DRESS_DESIGN);
		popLayer();
	}

	public void CreateFarmCreateConnection()
	{
		//ハッシュキーを生成
		ConnectionData connectionData = ConnectionData.getInstance();

		HttpConnectionScriptCreateHashKey script = new HttpConnectionScriptCreateHashKey();
		// The public key is Base64-encoded and then URL-escaped so it can travel as a request
		// parameter.
		string w_pubKey = UtilityFunction.StringConvertBase64Encode(connectionData.getPublicKey());
		w_pubKey = WWW.EscapeURL(w_pubKey);
		script.initSendData(w_pubKey);

		HttpConnection.CallBack callBack = new HttpConnection.CallBack(CreateFarmCreate1CallBack);

		LayerConnection.ConnectionStart(script, callBack);
	}
	public void CreateFarmCreate1CallBack(HttpConnectionScriptBase script)
	{
		string genuine = "1";
		ConnectionData connectionData = ConnectionData.getInstance();
		HttpConnectionScriptCreateHashKey createhashkey = (HttpConnectionScriptCreateHashKey)script;
		//ハッシュキーを復号して保存
		string encodedKey = createhashkey._resultString;
		// The returned key is decrypted with the matching private key and stored in ConnectionData
		// before the farm request is started.
		string hashKey = RSA.Decoding(encodedKey, connectionData.getPrivateKey());
		connectionData.setHashKey(hashKey);
		//リクエストのパラメータを作る
		JSONObject jsonObject = new JSONObject(JSONObject.Type.OBJECT);
		jsonObject.AddField("platform_id", connectionData.getPlatformId());
		jsonObject.AddField("device_id", connectionData.getDeviceId());
		jsonObject.AddField("app_version", connectionData.getAppVersion());
		jsonObject.AddField("os_version", connectionData.getOsVersion());
		jsonObject.AddField("device_token", connectionData.getDeviceToken());
		jsonObject.AddField("genuine", genuine);
		jsonObject.AddField("market_id", "2");

		SceneSetting scene = getScene().GetComponent<SceneSetting>();
		jsonObject.AddField("farm_name", scene.FarmName);
		jsonObject.AddField("invit_id", scene.InvitId);
		// Numeric scene values are sent as strings by concatenating with an empty string, e.g.
		// MenkoColor 3 becomes "3".
		jsonObject.AddField("hood_color", string.Empty + scene.MenkoColor);
		jsonObject.AddField("shadowroll_color", string.Empty + scene.ShadowRollColor);
		jsonObject.AddField("bandage_color", string.Empty + scene.BandageColor);
		jsonObject.AddField("uniform_type", string.Empty + scene.DressDesign);
		jsonObject.AddField("uniform_color", string.Empty + scene.DressColor);
		jsonObject.AddField("uniform_pattern_color", string.Empty + scene.DressPatternColor);
		jsonObject.AddField("hair_color", string.Empty + scene.BodyColor);
		jsonObject.AddField("ws_head", string.Empty + scene.whiteSpotHead);
		jsonObject.AddField("ws_fr", string.Empty + scene.whiteSpotFrontRight);
		jsonObject.AddField("ws_fl", string.Empty + scene.whiteSpotFrontLeft);
		jsonObject.AddField("ws_br", string.Empty + scene.whiteSpotBackRight);
		jsonObject.AddField("ws_bl", string.Empty + scene.whiteSpotBackLeft);

		string s = jsonObject.print();

		string param = s;
		// The whole printed JSON is URL-escaped and passed as a single parameter.
		param = WWW.EscapeURL(param);

		HttpConnectionScriptCreateFarm script2 = new HttpConnectionScriptCreateFarm();
		
		script2.initSendData(param);
		HttpConnection.CallBack callBack = new HttpConnection.CallBack(CreateFarmCreate2CallBack);
		LayerConnection.ConnectionStart(script2, callBack);
	}

	public void CreateFarmCreate2CallBack(HttpConnectionScriptBase script)
	{
		HttpConnectionScriptCreateFarm script2 = (HttpConnectionScriptCreateFarm)script;

		string a = script2._resultString;
		
		// Only the exact text "success" or an empty result changes scene; any other reply leaves
		// this layer open.
		if (a.CompareTo("success") == 0)
		{
			//ファーム作成完了。チュートリアルへ遷移。
			PreviewLabs.PlayerPrefs.SetString("DATE", "8");
			SceneManager.Instance.pop();
			SceneManager.Instance.push("SceneFarm");
		}
		if (a.CompareTo(string.Empty) == 0)
		{
			SceneManager.Instance.pop();
			SceneManager.Instance.push("SceneTitle");

		}
	}


	private void enableButton(bool flag)
	{
		GameObject o;
		int eb;
		eb = 0;
		if (flag) {
			eb = 1;
		} else {
			eb = 2;
		}

		// btnEnableState starts at 0, which matches neither 1 nor 2, so the first call always
		// applies; after that, Update passing true every frame touches the buttons only when the
		// state changes.
		if (eb == btnEnableState) {
			// ボタンが有効・無効で、前回と一致している
			return;
		}

		btnEnableState = eb;

		o = panelAnchorBottom.transform.FindChild("Button(Dress)").gameObject;
		NGUISupport.ButtonEnable(o, flag);
		
		o = panelAnchorBottom.transform.FindChild("Button(FarmName)").gameObject;
		NGUISupport.ButtonEnable(o, flag);
		
		o = panelAnchorBottom.transform.FindChild("Button(Harness)").gameObject;
		NGUISupport.ButtonEnable(o, flag);

		o = panelAnchorBottom.transform.FindChild("Button(OK)").gameObject;
		NGUISupport.ButtonEnable(o, flag);
	}

}
