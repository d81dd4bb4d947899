/*
 * Runs the two-step harness setting on top of the 3D camera: first the menko colour, then the
 * dress design, each with its own selector prefab under the bottom anchor. phase decides which
 * step is shown. setupPhase rebuilds the selector, comment text, title and camera tween whenever
 * phase changes. Next and Return move between the phases, going on to the confirmation layer after
 * the dress step or popping back from the menko step. A black plane fades out over the first 15
 * frames, and the selector buttons follow the comment's touch state each frame.
 */
using UnityEngine;

public class LayerSettingHarness : LayerSettingBase
{
	GameObject fadePlane;
	/// <summary>
	/// Counts down once per Update and also serves as the numerator of the fade alpha.
	/// </summary>
	int fadeTime = 15; // フレーム数

	private void Awake()
	{
		fadePlane = (GameObject)Instantiate(Resources.Load("prefabs/Common/CommonFadePlane"));
		fadePlane.transform.parent = this.gameObject.transform;
		fadePlane.transform.localPosition = new Vector3(0.0f, 0.0f, 30.0f);
		fadePlane.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		GameObject o = fadePlane.transform.FindChild("Sprite (CommonDummy)").gameObject;
		// Starts fully opaque black, so the layer opens from black.
		NGUISupport.changeSpriteColor(o, new Color(0.0f, 0.0f, 0.0f, 1.0f));
	}

	private void Start()
	{
		init();

		phase = PHASE.MENKO;

		// The camera is placed directly at the menko view, so the tween that setupPhase starts has
		// no distance to cover.
		scene.camera3D.transform.localPosition = new Vector3(237.7f, 2.3f, 148.7f);
		scene.camera3D.transform.localEulerAngles = new Vector3(14.5f, 41.5f, 0.0f);
		SuperCamera sc = scene.camera3D.GetComponent<SuperCamera>();
		sc.zoom = 55.0f;
		sc.startZoom = 55.0f;
		sc.endZoom = 55.0f;
		sc.stillCamera();
		setupPhase();

		// 馬色変更
		changeHorseColor();
		enableButton(false);
	}

	private void OnDestroy()
	{
		end();
	}

	private void Update()
	{
		if (comment.isTouchState() == false) {
			enableButton(true);
		} else {
			enableButton(false);
		}

		// Alpha is fadeTime / 15: after the first frame it is 14/15, about 0.93, falling to 1/15,
		// and at 0 the plane is destroyed.
		if (fadeTime > 0) {
			fadeTime--;
			if (fadeTime == 0) {
				Destroy(fadePlane);
				fadePlane = null;
			} else {
				GameObject o = fadePlane.transform.FindChild("Sprite (CommonDummy)").gameObject;
				NGUISupport.changeSpriteColor(o, new Color(0.0f, 0.0f, 0.0f, (float)fadeTime / 15.0f));
			}
		}


		// DEBUG: エスケープキーでタイトルに戻る
		if (Application.platform == RuntimePlatform.WindowsEditor && SceneManager.Instance.hasLayerNowLoading() == false) {
			if (Input.GetKeyUp(KeyCode.Escape)) {
				pushButtonReturn();
			}
		}
	}

	private void setupPhase()
	{
		// 最初にそれぞれの操作用UIを削除しておく
		Transform t;
		// Old selectors are removed first so that only the one for the current phase remains;
		// Destroy takes effect at the end of the frame.
		t = panelAnchorBottom.transform.FindChild("SettingColorSelect(Clone)");
		if (t) {
			Destroy(t.gameObject);
		}

		t = panelAnchorBottom.transform.FindChild("SettingDressSelect(Clone)");
		if (t) {
			Destroy(t.gameObject);
		}

		// コメント初期化

		if (commentObj == null) {
			string[] s = { string.Empty };
			commentObj = Comment.start(panelAnchorUp, -1, s, "common_message_face_0_0", false);
			commentObj.transform.localPosition = new Vector3(0.0f, +700.0f, -1.0f);
			comment = commentObj.GetComponent<Comment>();
			comment.setWaitMode(Comment.WAIT_MODE.WINDOW);
			comment.clearBackGround();
		}

		string s1 = string.Empty;
		GameObject o;
		SettingColorSelect sc;
		string s3;
		string[] s4;

		GameObject o2;
		SettingDressSelect sc2;
		string s6;
		string[] s7;

		switch (phase) {

		case PHASE.MENKO:

			s1 = Localiz.str[(int)Localiz.LOCALIZE_ID.ID_445];
			o = loadColorSelect();
			sc = o.GetComponent<SettingColorSelect>();
			s3 = Localiz.str[(int)Localiz.LOCALIZE_ID.ID_446];
			s4 = new string[] { s3 };
			comment.setText(s4);
			comment.resetCursor();
			comment.resetTouch();
			comment.clearBackGround();
			// Set right after loading, before the selector's Start runs, so its cursor starts on
			// the stored colour.
			sc.ColorId = scene.MenkoColor;

			TweenPosition.Begin(scene.camera3D, 0.5f, new Vector3(237.7f, 2.3f, 148.7f));
			TweenRotation.Begin(scene.camera3D, 0.5f, Quaternion.Euler(14.5f, 41.5f, 0.0f));
			TweenFOV.Begin(scene.camera3D, 0.5f, 55);
			break;

		case PHASE.DRESS_DESIGN:
			s1 = Localiz.str[(int)Localiz.LOCALIZE_ID.ID_447];

			o2 = loadDressSelect();
			sc2 = o2.GetComponent<SettingDressSelect>();
			s6 = Localiz.str[(int)Localiz.LOCALIZE_ID.ID_448];
			s7 = new string[] { s6 };
			comment.setText(s7);
			comment.resetCursor();
			comment.resetTouch();
			comment.clearBackGround();
			// Set the same way with the stored dress design, before the selector's Start places
			// its cursor.
			sc2.ColorId = scene.DressDesign;

			TweenPosition.Begin(scene.camera3D, 0.5f, new Vector3(236.5f, 2.5f, 149.85f));
			TweenRotation.Begin(scene.camera3D, 0.5f, Quaternion.Euler(14.5f, 86.7f, 0.0f));
			TweenFOV.Begin(scene.camera3D, 0.5f, 55);
			break;
		}

		// s1 stays empty if phase matches neither case.
		o = panelAnchorUp.transform.FindChild("Label(Title)").gameObject;
		UILabel label = o.GetComponent<UILabel>();
		label.text = s1;
	}

	public void pushButtonReturn()
	{
		switch (phase) {
		case PHASE.MENKO:
			popLayer();
			return;
		case PHASE.DRESS_DESIGN:
			// Return from the dress step goes back to the menko step; only from the menko step
			// does Return leave the layer.
			phase = PHASE.MENKO; 
			setupPhase();
			break;
		}
	}
	public void pushButtonNext()
	{
		switch (phase) {
		case PHASE.MENKO:
			phase = PHASE.DRESS_DESIGN; 
			setupPhase();
			break;
		case PHASE.DRESS_DESIGN:
			pushLayer("layerSetting/layerSettingConfirmation", true);
			disableLayer();
			break;
		}
	}

	public void changePhase(PHASE phase)
	{
		this.phase = phase;
		setupPhase();
	}

	public void backLayer()
	{
		popLayer();
	}

	/// <summary>
	/// 0 until the first call, 1 after enabling, 2 after disabling; a repeated value skips the
	/// work, so buttons are not reset every frame.
	/// </summary>
	int btnEnableState = 0;

	private void enableButton(bool flag)
	{
		GameObject o;
		int e = 0;

		if (flag) {
			e = 1;
		} else {
			e = 2;
		}
		if (e == btnEnableState) {
			return;
		}
		btnEnableState = e;

		// Each selector is handled only if it is present, so whichever phase is shown gets
		// updated.
		Transform t;
		t = panelAnchorBottom.transform.FindChild("SettingColorSelect(Clone)");
		if (t != null) {
			o = t.FindChild("Button(Black)").gameObject;
			NGUISupport.ButtonEnable(o, flag);
			o = t.FindChild("Button(Blue)").gameObject;
			NGUISupport.ButtonEnable(o, flag);
			o = t.FindChild("Button(Brown)").gameObject;
			NGUISupport.ButtonEnable(o, flag);
			o = t.FindChild("Button(Gray)").gameObject;
			NGUISupport.ButtonEnable(o, flag);
			o = t.FindChild("Button(Green)").gameObject;
			NGUISupport.ButtonEnable(o, flag);
			o = t.FindChild("Button(LiteBlue)").gameObject;
			NGUISupport.ButtonEnable(o, flag);
			o = t.FindChild("Button(LitePurple)").gameObject;
			NGUISupport.ButtonEnable(o, flag);
			o = t.FindChild("Button(Pink)").gameObject;
			NGUISupport.ButtonEnable(o, flag);
			o = t.FindChild("Button(Purple)").gameObject;
			NGUISupport.ButtonEnable(o, flag);
			o = t.FindChild("Button(Red)").gameObject;
			NGUISupport.ButtonEnable(o, flag);
			o = t.FindChild("Button(White)").gameObject;
			NGUISupport.ButtonEnable(o, flag);
			o = t.FindChild("Button(Yellow)").gameObject;
			NGUISupport.ButtonEnable(o, flag);
			o = t.FindChild("Button(Next)").gameObject;
			NGUISupport.ButtonEnable(o, flag);
			o = t.FindChild("Button(None)").gameObject;
			NGUISupport.ButtonEnable(o, flag);
		}
		t = panelAnchorBottom.transform.FindChild("SettingDressSelect(Clone)");
		if (t != null) {
			o = t.FindChild("Button(Black)").gameObject;
			NGUISupport.ButtonEnable(o, flag);
			o = t.FindChild("Button(Blue)").gameObject;
			NGUISupport.ButtonEnable(o, flag);
			o = t.FindChild("Button(Gray)").gameObject;
			NGUISupport.ButtonEnable(o, flag);
			o = t.FindChild("Button(Green)").gameObject;
			NGUISupport.ButtonEnable(o, flag);
			o = t.FindChild("Button(Purple)").gameObject;
			NGUISupport.ButtonEnable(o, flag);
			o = t.FindChild("Button(White)").gameObject;
			NGUISupport.ButtonEnable(o, flag);
			o = t.FindChild("Button(Next)").gameObject;
			NGUISupport.ButtonEnable(o, flag);
		}
	}
}
