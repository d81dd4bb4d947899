/*
 * Drives a horizontal ticker for one label: update is meant to run once per frame and moves the
 * label through four phases held in Step and WaitTime. setLabel must come before setText, getText
 * or update, which all use the label. setText restarts the cycle and remeasures the text width
 * that the third phase uses.
 */
using UnityEngine;

public class FarmInformationManager
{
	private GameObject StrObj;
	private UILabel Label;
	private float LabelWidth;
	private int Step;
	private int WaitTime;

	public FarmInformationManager()
	{
		Step = 0;
	}

	public void setLabel(GameObject labelObj)
	{
		StrObj = labelObj;
		Label = labelObj.GetComponent<UILabel>();
		calcStringWidth();
	}

	public void setText(string str)
	{
		Step = 0;
		WaitTime = 0;
		Label.text = str;
		calcStringWidth();
	}
	
	public string getText()
	{
		return Label.text;
	}

	private void calcStringWidth()
	{
		if(StrObj != null)
		{
			Vector2 strSize = Label.relativeSize;
			Vector3 scale = StrObj.transform.localScale;
			// Width in parent space: the text size times the object's x scale.
			LabelWidth = strSize.x * scale.x;
		}
	}

	public void update()
	{
		float posX = 0;
		int waitTimeOne = 0;

		switch(Step)
		{
		case 0:
			// 移動
			waitTimeOne = 60;
			WaitTime++;
			// Integer math slides the label from 300 to -300 over 60 updates; at WaitTime 30, x is
			// 0.
			posX = 300 + -600 * WaitTime / waitTimeOne;
			if(WaitTime >= waitTimeOne)
			{
				WaitTime = 0;
				Step++;
			}
			break;
		case 1:
			// 停止
			posX = -300;
			WaitTime++;
			if(WaitTime > 120)	// 2.0秒間停止
			{
				WaitTime = 0;
				Step++;
			}
			break;
		case 2:
			// 移動
			waitTimeOne = (int)(LabelWidth / 10);
			WaitTime++;
			posX = -300 + -600 * WaitTime / 60;
			if(WaitTime >= waitTimeOne)
			{
				WaitTime = 0;
				Step++;
			}
			break;
		case 3:
			// 停止
			WaitTime++;
			// Held at x = 320 for 61 updates, then Step returns to 0.
			posX = 320;
			if(WaitTime > 60)
			{
				WaitTime = 0;
				Step = 0;
			}
			break;
		}

		StrObj.transform.localPosition = new Vector3(posX, 0, -1);
	}
}
