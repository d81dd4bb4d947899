/*
 * Runs a three-step dress editor: design, then body color, then pattern color. Start fixes the
 * camera on the dress view and requests the current outfit; the reply fills scene and triggers the
 * first setupPhase and repaint. Next and Return move phase forward or back, rebuilding the
 * selector and prompt each time. Next on the last step sends design, color and pattern to the
 * server, and the reply leads to the owner information web view.
 */
using UnityEngine;

public class LayerSettingChangeDress : LayerSettingBase
{
	private void Start()
	{
		init();

		// 変更のみ設定（フォーマットはドレス）
		phase = PHASE.DRESS_DESIGN;

		// ドレス編集用カメラに変更
		scene.camera3D.transform.localPosition = new Vector3(236.5f, 2.6f, 149.85f);
		scene.camera3D.transform.localEulerAngles = new Vector3(14.5f, 86.7f, 0);

		SuperCamera sc = scene.camera3D.GetComponent<SuperCamera>();
		sc.zoom = 55;
		sc.startZoom = 55;
		sc.endZoom = 55;
		sc.stillCamera();

		// 現在のドレスを取得
		HttpConnectionScriptGetDressHarness script = new HttpConnectionScriptGetDressHarness();
		script.initSendData(0);

		HttpConnection.CallBack callBack = new HttpConnection.CallBack(recvGetDataCallBack);
		LayerConnection.ConnectionStart(script, callBack);
	}

	public void recvGetDataCallBack(HttpConnectionScriptBase script)
	{
		HttpConnectionScriptGetDressHarness myScript = (HttpConnectionScriptGetDressHarness)script;
		// Fields are parsed in order; if one is not an integer the exception is only logged, that
		// field and the ones after it keep their previous scene values, and setup still runs
		// below.
		try {
			scene.DressDesign = int.Parse(myScript.uniformType);
			scene.DressColor = int.Parse(myScript.uniformColor);
			scene.DressPatternColor = int.Parse(myScript.uniformPatternColor);
			scene.MenkoColor = int.Parse(myScript.hoodColor);
			scene.ShadowRollColor = int.Parse(myScript.shadowrollColor);
			scene.BandageColor = int.Parse(myScript.bandageColor);
		}
		catch (System.Exception e) {
			UtilityFunction.debugLog(e.ToString());
		}

		setupPhase();
		changeHorseColor();
	}

	private void OnDestroy()
	{
		end();
	}

	private void Update()
	{
	}

	private void setupPhase()
	{
		// 初回起動時
		Transform tf;
		// Remove whichever selector the previous phase created, so only the one loaded below sits
		// under the bottom anchor.
		tf = panelAnchorBottom.transform.FindChild("SettingColorSelect(Clone)");
		if (tf) Destroy(tf.gameObject);
		tf = panelAnchorBottom.transform.FindChild("SettingDressSelect(Clone)");
		if (tf) Destroy(tf.gameObject);
		// The prompt window is created on the first call only and reused; later calls just replace
		// its text.
		if (commentObj == null) {
			string[] s = new string[] { "" };
			commentObj = Comment.start(panelAnchorUp, -1f, s, "common_message_face_0_0", false);
			commentObj.transform.localPosition = new Vector3(0, 700, -1f);
			comment = commentObj.GetComponent<Comment>();
			comment.setWaitMode(Comment.WAIT_MODE.WINDOW);
			comment.clearBackGround();
		}

		// フェーズに応じて動作
		string title = "";
		GameObject go;
		SettingDressSelect  sds;
		SettingColorSelect  scs;

		// For a phase other than the three dress values, nothing is loaded and the title becomes
		// an empty string.
		switch (phase) {
		case  PHASE.DRESS_DESIGN:
			title = Localiz.str[421];
			go = loadDressSelect();
			sds = go.GetComponent<SettingDressSelect>();
			string s = Localiz.str[422];
			string[] ss = new string[] { s };
			comment.setText(ss);
			comment.setWaitMode(Comment.WAIT_MODE.WINDOW);
			comment.clearBackGround();
			comment.clearCursor();
			comment.clearTouch();
			// Each selector starts on the value already stored in scene, e.g. the design parsed
			// from the server reply on first entry.
			sds.ColorId = scene.DressDesign;
			break;
		case PHASE.DRESS_BODY:
			title = Localiz.str[423];
			go = loadColorSelect();
			scs = go.GetComponent<SettingColorSelect>();
			string a = Localiz.str[424];
			string[] aa = new string[] { a };
			comment.setText(aa);
			comment.setWaitMode(Comment.WAIT_MODE.WINDOW);
			comment.clearBackGround();
			comment.clearCursor();
			comment.clearTouch();
			scs.ColorId = scene.DressColor;
			scs.NoneButtonFlag = false;
			break;
		case PHASE.DRESS_HANDLE:
			title = Localiz.str[425];
			go = loadColorSelect();
			scs = go.GetComponent<SettingColorSelect>();
			string b = Localiz.str[426];
			string[] bb = new string[] { b };
			comment.setText(bb);
			comment.setWaitMode(Comment.WAIT_MODE.WINDOW);
			comment.clearBackGround();
			comment.clearCursor();
			comment.clearTouch();
			scs.ColorId = scene.DressPatternColor;
			scs.NoneButtonFlag = false;
			break;
		}

		GameObject o = panelAnchorUp.transform.FindChild("Label(Title)").gameObject;
		UILabel label = o.GetComponent<UILabel>();
		label.text = title;
	}

	public void pushButtonReturn()
	{
		SoundManager.playSe(SoundManager.SE.BACK, 1f);

		// Return steps back one phase; on the first phase it leaves the editor without sending
		// anything.
		switch (phase) {
		case PHASE.DRESS_DESIGN:	popScene();						break;
		case PHASE.DRESS_BODY:		phase = PHASE.DRESS_DESIGN;		setupPhase();	break;
		case PHASE.DRESS_HANDLE:	phase = PHASE.DRESS_BODY;		setupPhase();	break;
		}
	}

	public void pushButtonNext()
	{
		switch (phase) {
		case PHASE.DRESS_DESIGN:	phase = PHASE.DRESS_BODY;		setupPhase();	break;
		case PHASE.DRESS_BODY:		phase = PHASE.DRESS_HANDLE;		setupPhase();	break;
		case PHASE.DRESS_HANDLE:	backLayer();					break;
		}
	}

	public void backLayer()
	{
		HttpConnectionScriptChangeDress script = new HttpConnectionScriptChangeDress();
		// Only the three dress fields are sent, not the harness colors. The screen closes only
		// after the server answers, through recvChangeDataCallBack.
		script.initSendData(scene.DressDesign, scene.DressColor, scene.DressPatternColor);

		HttpConnection.CallBack callBack = new HttpConnection.CallBack(recvChangeDataCallBack);
		LayerConnection.ConnectionStart(script, callBack);
	}

	public void recvChangeDataCallBack(HttpConnectionScriptBase script)
	{
		popScene();
	}

	private void popScene()
	{
		// Pops this scene and pushes the web view set up to open the owner information page with
		// close and back buttons.
		SceneManager.Instance.pop();
		DataManager.Instance.webView.titlName = Localiz.str[427];
		DataManager.Instance.webView.apps = "web";
		DataManager.Instance.webView.page = "status/ownerinformation";
		DataManager.Instance.webView.buttonClose = true;
		DataManager.Instance.webView.buttonBack = true;
		SceneManager.Instance.push("sceneWebView");
	}
}
