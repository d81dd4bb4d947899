/*
 * Builds, shows and removes a shared dialog prefab placed under a caller's object. The static
 * start either returns an existing child named "CommonDialog(Clone)" or creates the prefab and
 * sets its text, button style and callback, while end finds that child and closes it. Pressing a
 * button plays a sound, sends the pressed BUTTON to the callback target by method name, then
 * shrinks the panel and destroys the dialog when the tween finishes. Start raises DataManager's
 * touchGuardCount and OnDestroy lowers it again.
 */
using System;

using UnityEngine;



/// <summary>
/// 共通のダイアログ
/// </summary>
public class Dialog : MonoBehaviour {

	//ボタンの種類
	public enum BUTTON
	{
		OK = 0,
		NG,
	}

	//表示のスタイル
	public enum STYLE
	{
		OK = 0,
		OK_NG,
		NONE,
	};

	//ダイアログ作成 シーンの回りはみだし設定がされているもの
	public static GameObject start(GameObject obj,float z, STYLE style,string info,string func="", GameObject callBackTarget=null)
	{
		// An open dialog is returned as it is, so the new text, style and callback are not applied
		// to it.
		Transform existing = obj.transform.FindChild("CommonDialog(Clone)");
		if(existing != null)
		{
			return existing.gameObject;
		}
		GameObject dialog = (GameObject)Instantiate(Resources.Load("prefabs/Common/CommonDialog"));
		dialog.transform.parent = obj.transform;
		dialog.transform.localScale = new Vector3(1,1,1);
		dialog.transform.localPosition = new Vector3(0, 0, z);
		Dialog d = dialog.GetComponent<Dialog>();
		d.setText(info);
		d.setStyle(style);
		if(callBackTarget == null)
		{
			d.setCallBack(obj, func);
		}
		else
		{
			d.setCallBack(callBackTarget, func);
		}
		return dialog;
	}

	//ダイアログを閉じる
	public static void end(GameObject obj)
	{
		// Only matches a dialog that close has not yet renamed.
		GameObject dialog = obj.transform.FindChild("CommonDialog(Clone)").gameObject;
		Dialog d = dialog.GetComponent<Dialog>();
		d.close();
	}

	private GameObject target = null;//処理が終わったあと呼び出す関数が存在するオブジェクト(大体こいつが作りやがった)
	private string funcName;		 //処理が終わったあと呼び出す関数の名前
	/// <summary>
	/// 0 before the panel reaches full size, 1 once tweenScaleFinish has scaled it up, 2 after
	/// close has started.
	/// </summary>
	private int scaleFlag = 0;
	private int touchIgnoreTime = 0;//画面が表示された直後は、処理をスルーする(すぐに消されるのをよけるため)

	void Awake()
	{
		scaleFlag = 0;
	}

	void Start()
	{
		// Update counts this down once per frame, so button presses are ignored for the first 5
		// frames.
		touchIgnoreTime = 5;
		DataManager.Instance.touchGuardCount++;
	}

	void OnDestroy()
	{
		DataManager.Instance.touchGuardCount--;
	}

	private STYLE style;

	void Update()
	{
		if (touchIgnoreTime > 0)
		{
			--touchIgnoreTime;
		}
		// The Escape key is only handled on Android.
		if(!(Application.platform == RuntimePlatform.Android))
		{
			return;
		}
		
		if (touchIgnoreTime == 0 && !SceneManager.Instance.hasLayerNowLoading())
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				// With OK the key acts as OK and with OK_NG it acts as NG, while NONE ignores it.
				switch (style)
				{
				case STYLE.OK:
					pushButtonOK();
					break;
				case STYLE.OK_NG:
					pushButtonNG();
					break;
				}
			}
		}
	}

	public void pushButtonOK()
	{
		// The check skips presses in the first frames and any press after close, so the callback
		// is sent at most once.
		if (touchIgnoreTime == 0 && scaleFlag != 2)//これがないと起動したときに死ぬ
		{
			SoundManager.playSe(SoundManager.SE.OK, 1.0F);
			// With a null or empty name no message is sent, but the dialog still closes.
			if ((funcName != null) && (funcName.CompareTo(string.Empty) != 0))
			{
				target.SendMessage(funcName, BUTTON.OK);
			}
			close();
		}
	}

	public void pushButtonNG()
	{
		if (touchIgnoreTime == 0 && scaleFlag != 2)//これがないと起動したときに死ぬ
		{
			SoundManager.playSe(SoundManager.SE.OK, 1.0F);
			if ((funcName != null) && (funcName.CompareTo(string.Empty) != 0))
			{
				target.SendMessage(funcName, BUTTON.NG);
			}
			close();
		}
	}

	public void pushButtonBg()
	{
	}

	//ダイアログを閉じる(アニメーション後)
	public void close()
	{
		GameObject dialogObj = gameObject.transform.FindChild("Panel").gameObject;

		// The tween shrinks the panel to zero over 0.25s, and its finish callback destroys the
		// dialog because scaleFlag is then 2.
		TweenScale ts = TweenScale.Begin(dialogObj, 0.25f, new Vector3(0, 0, 0));
		ts.eventReceiver = gameObject;
		ts.callWhenFinished = "tweenScaleFinish";
		// After the rename, start and end no longer find this dialog, so start makes a new one
		// while this one closes.
		gameObject.name = "CommonDialog(Clone)close";
		scaleFlag = 2;
	}

	//閉じる・開く アニメーションの終了通知
	public void tweenScaleFinish(TweenScale scale)
	{
		// If no close has happened yet, a finished tween grows the panel to full size over 0.1s
		// and sets the flag to 1, so later notifications do nothing until close.
		if(scaleFlag == 0)
		{
			TweenScale ts = TweenScale.Begin(scale.gameObject, 0.1f, new Vector3(1,1,1));
			scaleFlag = 1;
		}

		if(scaleFlag == 2)
		{
			Destroy(gameObject);
		}
	}

	//表示文を設定
	public void setText(string str)
	{
		GameObject dialogObj = gameObject.transform.FindChild("Panel").gameObject;
		GameObject label = dialogObj.transform.FindChild("Label").gameObject;
		UILabel ulabel = label.GetComponent<UILabel>();
		ulabel.text = str;
	}

	//スタイルを設定
	public void setStyle(STYLE style)
	{
		this.style = style;
		GameObject dialogObj = gameObject.transform.FindChild("Panel").gameObject;
		GameObject ok = dialogObj.transform.FindChild("Button(OK)").gameObject;
		GameObject ng = dialogObj.transform.FindChild("Button(NG)").gameObject;
		switch(style)
		{
			case STYLE.OK:
				Destroy(ng);
				break;
			case STYLE.OK_NG:
				// Moves OK to one side inside Panel so that both buttons fit.
				ok.transform.localPosition = new Vector3(125.0F, -82.0F, -3.0F);
				break;
			case STYLE.NONE:
			{
				Destroy(ok);
				Destroy(ng);
				break;
			}
		}
	}

	//処理が終わったあと呼び出すメソッド名を設定する
	public void setCallBack(GameObject inTarget,string inFuncName)
	{
		target = inTarget;
		funcName = inFuncName;
	}

	//ダイアログにラベルを追加
	public GameObject addLabel(string str, Vector3 pos, Vector3 scale)
	{
		// Adds a child UIPanel under Panel that holds a new black UILabel, gives it a font loaded
		// from resources, and puts the whole subtree on layer 10.
		GameObject labelPanelObj = new GameObject();
		labelPanelObj.transform.parent = gameObject.transform.FindChild("Panel");
		labelPanelObj.AddComponent<UIPanel>();
		labelPanelObj.transform.localPosition = new Vector3(0, 0, 0);
		labelPanelObj.transform.localScale = new Vector3(1, 1, 1);
		labelPanelObj.name = "labelpanel";

		GameObject labelObj = new GameObject();
		labelObj.transform.parent = labelPanelObj.transform;
		labelObj.AddComponent<UILabel>();
		labelObj.transform.localPosition = pos;
		labelObj.transform.localScale = scale;
		labelObj.name = "label";

		GameObject fontObj = (GameObject)Instantiate(Resources.Load("fonts/FontShingoAtlas"));
		fontObj.transform.parent = labelPanelObj.transform;
		UIFont uifont = fontObj.GetComponent<UIFont>();
		UILabel label = labelObj.GetComponent<UILabel>();
		label.font = uifont;
		label.text = str;
		label.color = new Color(0, 0, 0);

		UtilityFunction.setlayer(labelPanelObj, 10);

		return labelObj;
	}

	public void clearBackGround()
	{
		Transform obj = transform.FindChild("Button(Back)");
		if(obj != null)
		{
			// Scaling to zero hides the back button without destroying it.
			obj.localScale = new Vector3(0, 0, 0);
		}
	}
}
