/*
 * Shows a colour picker whose buttons are children of this object, keeps one cursor over the
 * chosen button and stores the choice in ColorId as a number from 0 to 12, where 0 belongs to the
 * None button. pushButtonColor maps button names to ids and setCursor maps ids back to names, so
 * the two tables must stay in step. Each press plays a sound, moves the cursor and sends
 * selectColor with the id to the object two levels up. Next is forwarded there as pushButtonNext.
 * Start reads NoneButtonFlag and ColorId, so callers set them before Start runs.
 */
using System;
using UnityEngine;

public class SettingColorSelect : MonoBehaviour
{
	GameObject CurObj;
	GameObject ButtonNoneObject;
	GameObject ButtonNextObject;
	public int ColorId;
	public string StartText = Localiz.str[(int)Localiz.LOCALIZE_ID.ID_449];
	public string NoSelectText = Localiz.str[(int)Localiz.LOCALIZE_ID.ID_450];
	public bool NoneButtonFlag = true;

	void Start()
	{
		ButtonNoneObject = this.transform.FindChild("Button(None)").gameObject;
		ButtonNextObject = this.transform.FindChild("Button(Next)").gameObject;

		// カーソル
		CurObj = (GameObject)Instantiate(Resources.Load("prefabs/layers/layerSetting/parts/SettingColorCursor"));
		CurObj.transform.parent = this.transform;

		CurObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		CurObj.transform.localPosition = new Vector3(-150.0f, 0.0f, -10.0f);

		// Places the cursor on the button for the id set before Start; an id outside 0 to 12
		// leaves it at the default position (-150, 0).
		setCursor(ColorId);

		// 「なし」ボタンの制御
		if (NoneButtonFlag == false) {
			Destroy(ButtonNoneObject);
			ButtonNoneObject = null;
			Vector3 v = ButtonNextObject.transform.localPosition;
			ButtonNextObject.transform.localPosition = new Vector3(0, v.y, v.z);
		}
	}

	void Update()
	{
	}

	public void pushButtonColor(GameObject obj)
	{
		SoundManager.playSe(SoundManager.SE.OK);

		// カーソルを移動させる
		float x, y;
		x = obj.transform.localPosition.x;
		y = obj.transform.localPosition.y;
		CurObj.transform.localPosition = new Vector3(x, y, -10.0f);

		// カーソルのサイズを戻しておく
		GameObject o = CurObj.transform.FindChild("Sprite").gameObject;
		UISprite s = o.GetComponent<UISprite>();
		s.spriteName = "SettingColorCursor";
		s.MakePixelPerfect();
		s.transform.localPosition = new Vector3(0, 0, 0);

		// An unknown button name keeps n at 0, the same id as None. Example: Button(Brown) gives
		// 12, and setCursor(12) finds Button(Brown) again.
		int n = 0;
		string str = obj.name;
		if (str.CompareTo("Button(Black)") == 0) {
			n = 2;
		} else if (str.CompareTo("Button(Blue)") == 0) {
			n = 4;
		} else if (str.CompareTo("Button(Brown)") == 0) {
			n = 12;
		}  else if (str.CompareTo("Button(Gray)") == 0) {
			n = 11;
		} else if (str.CompareTo("Button(Green)") == 0) {
			n = 6;
		} else if (str.CompareTo("Button(LiteBlue)") == 0) {
			n = 8;
		} else if (str.CompareTo("Button(LitePurple)") == 0) {
			n = 10;
		} else if (str.CompareTo("Button(Pink)") == 0) {
			n = 7;
		} else if (str.CompareTo("Button(Purple)") == 0) {
			n = 9;
		} else if (str.CompareTo("Button(Red)") == 0) {
			n = 3;
		} else if (str.CompareTo("Button(White)") == 0) {
			n = 1;
		} else if (str.CompareTo("Button(Yellow)") == 0) {
			n = 5;
		}

		ColorId = n;

		this.gameObject.transform.parent.parent.SendMessage("selectColor", ColorId);
	}

	public void pushButtonNone(GameObject obj)
	{
		SoundManager.playSe(SoundManager.SE.OK);

		// カーソルを移動させる
		float x, y;
		x = obj.transform.localPosition.x;
		y = obj.transform.localPosition.y;
		CurObj.transform.localPosition = new Vector3(x, y, -10.0f);
		CurObj.SetActive(true);

		// カーソルの位置とサイズを変更する
		GameObject o = CurObj.transform.FindChild("Sprite").gameObject;
		UISprite s = o.GetComponent<UISprite>();
		s.spriteName = "SettingButtonNoneCursor";
		s.MakePixelPerfect();
		s.transform.localPosition = new Vector3(2, 0, 0);
		// Set after MakePixelPerfect so that this fixed size wins over the sprite's own size.
		s.transform.localScale = new Vector3(200, 98, 1);

		ColorId = 0;

		this.gameObject.transform.parent.parent.SendMessage("selectColor", ColorId);

		return;
	}

	public void pushButtonNext()
	{
		SoundManager.playSe(SoundManager.SE.OK);
		this.gameObject.transform.parent.parent.SendMessage("pushButtonNext");
	}

	public void buttonEnable(bool flag)
	{
		if (ButtonNoneObject != null) {
			NGUISupport.ButtonEnable(ButtonNoneObject, flag);
		}
		NGUISupport.ButtonEnable(ButtonNextObject, flag);
	}

	public void noneButtonEnable(bool flag)
	{
		NoneButtonFlag = flag;
	}

	public void setCursor(int colorNo)
	{
		string s = string.Empty;
		switch (colorNo) {
		case 0:
			s = "Button(None)";
			break;
		case 1:
			s = "Button(White)";
			break;
		case 2:
			s = "Button(Black)";
			break;
		case 3:
			s = "Button(Red)";
			break;
		case 4:
			s = "Button(Blue)";
			break;
		case 5:
			s = "Button(Yellow)";
			break;
		case 6:
			s = "Button(Green)";
			break;
		case 7:
			s = "Button(Pink)";
			break;
		case 8:
			s = "Button(LiteBlue)";
			break;
		case 9:
			s = "Button(Purple)";
			break;
		case 10:
			s = "Button(LitePurple)";
			break;
		case 11:
			s = "Button(Gray)";
			break;
		case 12:
			s = "Button(Brown)";
			break;
		}

		// カーソルを移動させる
		if (s.CompareTo(string.Empty) != 0) {
			GameObject o = this.gameObject.transform.FindChild(s).gameObject;
			float x, y;
			x = o.transform.localPosition.x;
			y = o.transform.localPosition.y;
			CurObj.transform.localPosition = new Vector3(x, y, -10.0f);
			CurObj.SetActive(true);

			// カーソルの位置とサイズを変更する
			GameObject c = CurObj.transform.FindChild("Sprite").gameObject;
			UISprite sp = c.GetComponent<UISprite>();
			// Only the sprite is swapped here; the offset and scale that pushButtonNone applies
			// are not set.
			if (colorNo == 0) {
				sp.spriteName = "SettingButtonNoneCursor";
			} else {
				sp.spriteName = "SettingColorCursor";
			}
			sp.MakePixelPerfect();
		}
	}
}
