/*
 * Runs the farm name entry step. A guide comment plays first, then the input window and the Next
 * button slide in, and the name is checked locally and then by the server before the harness layer
 * is pushed. Awake parks the input off-screen and locks resolution updates. Start wires the input,
 * the comment callbacks and a full-screen touch blocker. Update sets Next and the hint cursor from
 * the text length each frame. commentStep links the comment callbacks: 0 reveals the input, the
 * server's approval sets 10, and the next callBackNext at 10 moves on.
 */
using System;
using UnityEngine;
using System.Text.RegularExpressions;

public class LayerSettingFarmName : LayerBase
{
	private GameObject panelAnchorUp;
	private GameObject panelAnchorBottom;
	private GameObject nextButtonObj;
	private GameObject commentObj;
	private Comment comment;
	private UIInput input;
	/// <summary>
	/// 0 until the intro finishes, 1 while editing, 10 after the server accepts the name.
	/// </summary>
	private int commentStep;
	private bool nextButtonFlag = true;

	private GameObject cursorObj;

	private GameObject touchObj;

	private bool goTitleFlag;
	private int goTitleCount;

	private string fontCodeStr = string.Empty;

	private void Awake()
	{
		// Characters the name may use; pushButtonNext rejects any character not found in this
		// text.
		TextAsset fontCode = (TextAsset)Resources.Load("text/fontcode");
		fontCodeStr = fontCode.text;

		panelAnchorUp = this.transform.FindChild("Anchor(Up)").gameObject;
		panelAnchorBottom = this.transform.FindChild("Anchor(Bottom)").gameObject;

		// 入力モード
		ResolutionSupport.Instance().updateLock = true;
		ResolutionSupport.Instance().updateLockWait = 1;

		Transform t;

		// 牧場名入力窓を下げる
		t = panelAnchorUp.transform.FindChild("InputWindow");
		// x = 2000 keeps the window off-screen until callBackNext at step 0 puts it back at 0.
		t.localPosition = new Vector3(2000, 0, 0);

		// 次へボタンを下げる
		t = panelAnchorUp.transform.FindChild("Button(Next)");
		t.localPosition = new Vector3(2000, t.localPosition.y, t.localPosition.z);
	}

	private void Start()
	{
		commentStep = 0;


		// クオリティ
		int c = 0;
		// A missing key reads as LOW. LOW maps to 1, MIDDLE to 4 and HEIGHT to 5; any other stored
		// value leaves 0.
		switch (PreviewLabs.PlayerPrefs.GetInt("QUALITY_LV", (int)UtilityFunction.QUALITY_LV.LOW)) {
		case (int)UtilityFunction.QUALITY_LV.LOW:
			c = 1;
			break;
		case (int)UtilityFunction.QUALITY_LV.MIDDLE:
			c = 4;
			break;
		case (int)UtilityFunction.QUALITY_LV.HEIGHT:
			c = 5;
			break;
		}
		UtilityFunction.changeQuality(c);


		// パネル準備完了
		ResolutionSupport.entryAnchorUp(panelAnchorUp);
		ResolutionSupport.entryAnchorBottom(panelAnchorBottom);

		GameObject o;


		// 入力初期化
		o = panelAnchorUp.transform.FindChild("InputWindow/Input(FarmName)").gameObject;
		input = o.GetComponent<UIInput>();
		input.eventReceiver = this.gameObject;

		nextButtonObj = panelAnchorUp.transform.FindChild("Button(Next)").gameObject;
		// Next starts disabled, and nextButtonFlag mirrors its state so that Update calls
		// ButtonEnable only when the wanted state changes.
		NGUISupport.ButtonEnable(nextButtonObj, false);
		nextButtonFlag = false;


		// コメント
		string s1 = Localiz.str[(int)Localiz.LOCALIZE_ID.ID_439];
		string s2 = Localiz.str[(int)Localiz.LOCALIZE_ID.ID_440];
		string[] ss = { s1, s2 };
		commentObj = Comment.start(panelAnchorUp, -1, ss, "common_message_face_0_0", true);
		commentObj.transform.localPosition = new Vector3(0.0f, +700.0f, -1.0f);
		comment = commentObj.GetComponent<Comment>();
		comment.setCallBack(this.gameObject, "callBackNext");
		comment.setWaitMode(Comment.WAIT_MODE.WINDOW);
		comment.clearBackGround();
		comment.setNextPageCallBack(this.gameObject, "callBackNextPage");
		// コメントスキップを押せないようにする
		touchObj = (GameObject)Instantiate(Resources.Load("prefabs/Common/CommonTouchScreen"));
		touchObj.transform.parent = this.transform;
		touchObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		touchObj.transform.localPosition = new Vector3(0.0f, 0.0f, -100.0f);
		TouchScreen ts = touchObj.GetComponent<TouchScreen>();
		ts.countStart = true;
	}

	private void OnDestroy()
	{
		// Releases the lock taken in Awake even when step 10 never ran, and unregisters both
		// anchors.
		ResolutionSupport.Instance().updateLock = false;
		ResolutionSupport.clearAnchorUp(panelAnchorUp);
		ResolutionSupport.clearAnchorBottom(panelAnchorBottom);
	}

	private void Update()
	{
		if (goTitleFlag) {
			goTitleCount++;
			// goTitleCount reaches 3 on the third Update after OK; on that frame the title scene
			// is pushed and the loading screen is ended.
			if (goTitleCount > 2) { // ２フレームは遅延する余裕を持たせておく
				goTitleFlag = false;
				SceneManager.Instance.changeScenePopWithPush("SceneTitle", true, true);
				SceneManager.Instance.nowLoadingEnd();
			}
			// While leaving, the input, buttons and cursor are not updated.
			return;
		}


		// 入力文字数
		GameObject o;

		o = panelAnchorUp.transform.FindChild("InputWindow/Input(FarmName)/Label").gameObject;
		UILabel l = o.GetComponent<UILabel>();
		int len = l.text.Length;
		if (input.selected) {
			// The label shows the caret while the field is selected, so its length is taken off;
			// an empty selected field counts as 0.
			len -= input.caratChar.Length;
		}

		// 次へボタン
		bool b = false;
		if (len > 0) {
			b = true;
		}
		// Next stays disabled while the comment waits for a touch, even when there is text.
		if (comment.isTouchState()) {
			b = false;
		}
		if (nextButtonFlag != b) {
			NGUISupport.ButtonEnable(nextButtonObj, b);
			nextButtonFlag = b;
		}


		// カーソル
		setCursor(10000f, 0f, 0f, panelAnchorUp.transform);
		if (!comment.isTouchState() && len == 0 && input.selected == false) {
			setCursor(0f, 23f, 0f, panelAnchorUp.transform);
		}


		// DEBUG: エスケープキーでタイトルに戻る
		if (Application.platform == RuntimePlatform.WindowsEditor && touchObj == null && !SceneManager.Instance.hasLayerNowLoading()) {
			if (Input.GetKeyUp(KeyCode.Escape)) {
				pushButtonReturn();
			}
		}
	}

	public void pushButtonReturn()
	{
		Dialog.start(this.gameObject, -200.0f, Dialog.STYLE.OK_NG, Localiz.str[(int)Localiz.LOCALIZE_ID.ID_441], "goTitleCallBack");
	}
	private void goTitleCallBack(Dialog.BUTTON type)
	{
		if (type == Dialog.BUTTON.OK) {
			goTitleFlag = true;
			goTitleCount = 0;
			SceneManager.Instance.nowLoadingStart();
		}
	}

	public void pushButtonNext()
	{
		GameObject o;

		// 入力文字数
		o = panelAnchorUp.transform.FindChild("InputWindow/Input(FarmName)").gameObject;

		// 文字数が多すぎないか
		GameObject p = o.transform.FindChild("Label").gameObject;
		UILabel label = p.GetComponent<UILabel>();
		int cnt = 0;
		int len = label.text.Length;
		// Every branch adds one, so cnt equals the character count and any name over six
		// characters is rejected; for example, seven characters give cnt 7 and the error text.
		for (int i = 0; i < len; i++) {
			if (Regex.IsMatch(label.text[i].ToString(), "[a-zA-Z0-9]")) {
				// 半角文字
				cnt++;
			} else if (Regex.IsMatch(label.text[i].ToString(), "[\uFF61-\uFF9F]")) {
				// 半角文字
				cnt++;
			} else {
				// 全角文字
				cnt += 1;
			}
		}
		if (cnt > 6) {
			string[] s2 = { Localiz.str[(int)Localiz.LOCALIZE_ID.ID_435] };
			comment.setText(s2);
			comment.resetCursor();
			comment.resetTouch();
			comment.clearBackGround();
			return;
		}

		// 使用出来ない文字を含んでいないか NGUIFont_Small05_0
		for (int i = 0; i < len; i++) {
			if (fontCodeStr.IndexOf(label.text[i].ToString()) < 0) {
				Debug.Log("No Font: " + label.text[i].ToString());
				string[] s3 = { Localiz.str[(int)Localiz.LOCALIZE_ID.ID_442] };
				comment.setText(s3);
				comment.resetCursor();
				comment.resetTouch();
				comment.clearBackGround();
				return;
			}
		}

		checkFarmName();
	}

	private void checkFarmName()
	{
		SceneSetting scene = getScene().GetComponent<SceneSetting>();
		GameObject o;

		// 入力文字数
		o = panelAnchorUp.transform.FindChild("InputWindow/Input(FarmName)").gameObject;

		GameObject p = o.transform.FindChild("Label").gameObject;
		UILabel label = p.GetComponent<UILabel>();

		// The name is stored on the scene before the server check, whatever the answer.
		scene.FarmName = label.text;

		HttpConnectionScriptPermitName script;
		script = new HttpConnectionScriptPermitName();
		script.initSendData(scene.FarmName);

		HttpConnection.CallBack cb = new HttpConnection.CallBack(checkFarmNameCallBack);
		LayerConnection.ConnectionStart(script, cb);
	}
	public void checkFarmNameCallBack(HttpConnectionScriptBase script)
	{
		HttpConnectionScriptPermitName permit = (HttpConnectionScriptPermitName)script;

		// On approval the name plus a localized text is shown with an empty second page, and step
		// 10 makes the next callBackNext push the harness layer. On refusal the step is unchanged,
		// so the user can edit and press Next again.
		if (permit._resultInvitePermitFlg == true) {
			GameObject o;

			// 入力文字数
			o = panelAnchorUp.transform.FindChild("InputWindow/Input(FarmName)/Label").gameObject;
			UILabel label = o.GetComponent<UILabel>();
			string[] s2 = { label.text + Localiz.str[(int)Localiz.LOCALIZE_ID.ID_438], string.Empty };
			comment.setText(s2);
			comment.resetCursor();
			comment.resetTouch();
			comment.clearBackGround();
			commentStep = 10;
		} else {
			string[] s3 = { Localiz.str[(int)Localiz.LOCALIZE_ID.ID_436] };
			comment.setText(s3);
			comment.resetCursor();
			comment.resetTouch();
			comment.clearBackGround();
		}
	}

	private void callBackNext()
	{
		switch (commentStep) {
		case 0:
			// 入力欄だけは先に表示しておく
			Transform t;

			// Only steps 0 and 10 have work; any other step passes through the switch unchanged.
			t = panelAnchorUp.transform.FindChild("InputWindow");
			t.localPosition = new Vector3(0, 0, 0);
			t = panelAnchorUp.transform.FindChild("Button(Next)");
			t.localPosition = new Vector3(0, t.localPosition.y, t.localPosition.z);
			commentStep++;
			break;
		case 10:
			string[] s1 = { Localiz.str[(int)Localiz.LOCALIZE_ID.ID_444] };
			comment.setText(s1);
			comment.resetCursor();
			comment.resetTouch();
			comment.clearBackGround();
			// The step returns to 0 before the harness layer is pushed and this layer is disabled,
			// and the resolution lock is released here as well.
			commentStep = 0;

			pushLayer("layerSetting/layerSettingHarness", true);
			disableLayer();
			ResolutionSupport.Instance().updateLock = false;
			break;
		}
	}
	private void callBackNextPage(Int32 page)
	{
		if (touchObj != null) {
			Destroy(touchObj);
			touchObj = null;
		}
	}

	private void setCursor(float x, float y, float rot, Transform parent)
	{
		// Created once on first use and afterwards only moved and reparented; clearCursor destroys
		// it, so the next call rebuilds it.
		if (cursorObj == null) {
			cursorObj = (GameObject)Instantiate(Resources.Load("prefabs/Common/LWFAnimeObject"));
			LWFAnime anime = cursorObj.GetComponent<LWFAnime>();
			string e1 = "LWFAnimations/cursor1.lwfdata/cursor1";
			string e2 = "LWFAnimations/cursor1.lwfdata/";
			anime.startAnimation(e1, e2);
			anime.setOffset(55.0f, 15.0f);
		}
		cursorObj.transform.parent = parent;
		cursorObj.transform.localPosition = new Vector3(x, y, -200.0f);
		cursorObj.transform.localEulerAngles = new Vector3(0.0f, 0.0f, rot);
		cursorObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
	}

	private void clearCursor()
	{
		if (cursorObj != null) {
			Destroy(cursorObj);
			cursorObj = null;
		}
	}
}
