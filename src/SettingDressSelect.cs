/*
 * Offers six dress colours as child buttons, keeps one cursor on the chosen button and reports the
 * choice, an id from 1 to 6, to the object two levels up through selectColor. pushButton maps
 * button names to ids and setCursor maps ids back to names. ColorId, 1 by default, must be set
 * before Start to choose the first cursor position.
 */
using System;
using UnityEngine;

public class SettingDressSelect : MonoBehaviour
{
	GameObject CurPreObj;
	public Int32 ColorId = 1; // 色の初期値

	void Start()
	{
		// カーソル
		CurPreObj = (GameObject)Instantiate(Resources.Load("prefabs/layers/layerSetting/parts/SettingDressCursor"));
		CurPreObj.transform.parent = this.transform;

		CurPreObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		CurPreObj.transform.localPosition = new Vector3(-180.0f, 0.0f, -10.0f);

		setCursor(ColorId);
	}

	void Update()
	{
	}

	public void pushButton(GameObject obj)
	{
		SoundManager.playSe(SoundManager.SE.OK);
		// カーソルを移動させる
		float x, y;
		x = obj.transform.localPosition.x;
		y = obj.transform.localPosition.y;
		CurPreObj.transform.localPosition = new Vector3(x, y, -10.0f);

		// A name not in the list leaves n at 0, and setCursor has no case for 0, so that id would
		// not move the cursor later.
		int n = 0;
		string str = obj.name;
		if (str.CompareTo("Button(Black)") == 0) {
			n = 2;
		} else if (str.CompareTo("Button(Blue)") == 0) {
			n = 4;
		} else if (str.CompareTo("Button(Gray)") == 0) {
			n = 5;
		} else if (str.CompareTo("Button(Green)") == 0) {
			n = 3;
		} else if (str.CompareTo("Button(Purple)") == 0) {
			n = 6;
		} else if (str.CompareTo("Button(White)") == 0) {
			n = 1;
		}

		ColorId = (Int32)n;

		this.gameObject.transform.parent.parent.SendMessage("selectColor", ColorId);
	}

	public void pushButtonNext()
	{
		SoundManager.playSe(SoundManager.SE.OK);
		this.gameObject.transform.parent.parent.SendMessage("pushButtonNext");
	}

	public void setCursor(int colorNo)
	{
		string s = string.Empty;
		switch (colorNo) {
		case 1:
			s = "Button(White)";
			break;
		case 2:
			s = "Button(Black)";
			break;
		case 3:
			s = "Button(Green)";
			break;
		case 4:
			s = "Button(Blue)";
			break;
		case 5:
			s = "Button(Gray)";
			break;
		case 6:
			s = "Button(Purple)";
			break;
		}

		// カーソルを移動させる
		if (s.CompareTo(string.Empty) != 0) {
			GameObject o = this.gameObject.transform.FindChild(s).gameObject;
			float x, y;
			x = o.transform.localPosition.x;
			y = o.transform.localPosition.y;
			CurPreObj.transform.localPosition = new Vector3(x, y, -10.0f);
			CurPreObj.SetActive(true);
		}
	}
}
