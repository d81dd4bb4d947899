/*
 * Runs a three-step harness editor for menko, shadow roll and bandage colors, in that order. Start
 * points the camera at the harness view and asks the server for the current dress and harness; the
 * reply fills scene and triggers the first setupPhase and repaint. Each phase change rebuilds the
 * color selector and prompt and tweens the camera to the view for that part. Next on the bandage
 * step sends the three harness colors and, once the server answers, returns to the previous scene.
 */
using UnityEngine;

public class LayerSettingChangeHarness : LayerSettingBase
{
	private void Start()
	{
		init();

		// 変更のみ設定（フォーマットは馬装具）
		phase = PHASE.MENKO;

		// 馬装具編集用カメラに変更
		scene.camera3D.transform.localPosition = new Vector3(237.7f, 2.35f, 148.7f);
		scene.camera3D.transform.localEulerAngles = new Vector3(14.5f, 41.5f, 0);

		SuperCamera sc = scene.camera3D.GetComponent<SuperCamera>();
		sc.zoom = 55;
		sc.startZoom = 55;
		sc.endZoom = 55;
		sc.stillCamera();

		// 現在の馬装具を取得
		HttpConnectionScriptGetDressHarness script = new HttpConnectionScriptGetDressHarness();
		script.initSendData(1);

		HttpConnection.CallBack callBack = new HttpConnection.CallBack(recvGetDataCallBack);
		LayerConnection.ConnectionStart(script, callBack);
	}

	public void recvGetDataCallBack(HttpConnectionScriptBase script)
	{
		HttpConnectionScriptGetDressHarness myScript = (HttpConnectionScriptGetDressHarness)script;
		// Parsing stops at the first value that is not an integer: that field and the later ones
		// keep their previous scene values, the error is only logged and setup continues.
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
		// Clears any leftover selector of either kind, so only the one loaded below remains under
		// the bottom anchor.
		tf = panelAnchorBottom.transform.FindChild("SettingColorSelect(Clone)");
		if (tf) Destroy(tf.gameObject);
		tf = panelAnchorBottom.transform.FindChild("SettingDressSelect(Clone)");
		if (tf) Destroy(tf.gameObject);
		// Created once and reused across phase changes; later calls only replace the text.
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
		SettingColorSelect scs;
		
		switch (phase) {
		case  PHASE.MENKO:
			title = Localiz.str[428];
			go = loadColorSelect();
			scs = go.GetComponent<SettingColorSelect>();
			string s = Localiz.str[429];
			string[] ss = new string[] { s };
			comment.setText(ss);
			comment.setWaitMode(Comment.WAIT_MODE.WINDOW);
			comment.clearBackGround();
			comment.clearCursor();
			comment.clearTouch();
			scs.ColorId = scene.MenkoColor;
			// Each phase tweens position, rotation and field of view over 0.5 seconds; menko and
			// shadow roll use the view Start set, so stepping back from bandage brings the camera
			// back there.
			TweenPosition.Begin(scene.camera3D, 0.5f, new Vector3(237.7f, 2.35f, 148.7f));
			TweenRotation.Begin(scene.camera3D, 0.5f, Quaternion.Euler(14.5f, 41.5f, 0));
			TweenFOV.Begin(scene.camera3D, 0.5f, 55);
			break;
		case PHASE.SHADOWROLL:
			title = Localiz.str[430];
			go = loadColorSelect();
			scs = go.GetComponent<SettingColorSelect>();
			string a = Localiz.str[431];
			string[] aa = new string[] { a };
			comment.setText(aa);
			comment.setWaitMode(Comment.WAIT_MODE.WINDOW);
			comment.clearBackGround();
			comment.clearCursor();
			comment.clearTouch();
			scs.ColorId = scene.ShadowRollColor;
			TweenPosition.Begin(scene.camera3D, 0.5f, new Vector3(237.7f, 2.35f, 148.7f));
			TweenRotation.Begin(scene.camera3D, 0.5f, Quaternion.Euler(14.5f, 41.5f, 0));
			TweenFOV.Begin(scene.camera3D, 0.5f, 55);
			break;
		case PHASE.BANDAGE:
			title = Localiz.str[432];
			go = loadColorSelect();
			scs = go.GetComponent<SettingColorSelect>();
			string b = Localiz.str[433];
			string[] bb = new string[] { b };
			comment.setText(bb);
			comment.setWaitMode(Comment.WAIT_MODE.WINDOW);
			comment.clearBackGround();
			comment.clearCursor();
			comment.clearTouch();
			scs.ColorId = scene.BandageColor;
			// Bandage uses its own position with pitch 34 and yaw 80 instead of 14.5 and 41.5.
			TweenPosition.Begin(scene.camera3D, 0.5f, new Vector3(236.5f, 2.55f, 149.3f));
			TweenRotation.Begin(scene.camera3D, 0.5f, Quaternion.Euler(34, 80, 0));
			TweenFOV.Begin(scene.camera3D, 0.5f, 55);
			break;
		}

		GameObject o = panelAnchorUp.transform.FindChild("Label(Title)").gameObject;
		UILabel label = o.GetComponent<UILabel>();
		label.text = title;
	}

	public void pushButtonReturn()
	{
		SoundManager.playSe(SoundManager.SE.BACK, 1f);

		// Return from menko leaves without sending anything; from later steps it goes back one
		// phase.
		switch (phase) {
		case PHASE.MENKO:			popScene();							break;
		case PHASE.SHADOWROLL:		phase = PHASE.MENKO;		setupPhase();	break;
		case PHASE.BANDAGE:			phase = PHASE.SHADOWROLL;	setupPhase();	break;
		}
	}

	public void pushButtonNext()
	{
		switch (phase) {
		case PHASE.MENKO:			phase = PHASE.SHADOWROLL;	setupPhase();	break;
		case PHASE.SHADOWROLL:		phase = PHASE.BANDAGE;		setupPhase();	break;
		case PHASE.BANDAGE:			backLayer();						break;
		}
	}

	public void backLayer()
	{
		HttpConnectionScriptChangeHarness script = new HttpConnectionScriptChangeHarness();
		// Sends only the three harness colors; the dress values in scene are not part of this
		// request.
		script.initSendData(scene.MenkoColor, scene.ShadowRollColor, scene.BandageColor);

		HttpConnection.CallBack callBack = new HttpConnection.CallBack(recvChangeDataCallBack);
		LayerConnection.ConnectionStart(script, callBack);
	}

	public void recvChangeDataCallBack(HttpConnectionScriptBase script)
	{
		popScene();
	}

	private void popScene()
	{
		// This returns straight to the previous scene instead of opening a web view.
		SceneManager.Instance.changeScenePopWithEnable(true,true);
	}
}
