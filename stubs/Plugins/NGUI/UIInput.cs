// Stands in for NGUI 2.x UIInput: a text field shown by the UILabel below it; typed text arrives as OnInput, Enter submits.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public string caratChar = "|";
	public GameObject eventReceiver;
	public string functionName = "OnSubmit";

	string mText = "";
	bool mSelected;
	UILabel mLabel;

	UILabel label
	{
		get
		{
			if (mLabel == null) {
				Transform t = transform.FindChild("Label");
				mLabel = t != null ? t.GetComponent<UILabel>() : GetComponentInChildren<UILabel>();
			}
			return mLabel;
		}
	}

	public string text { get { return mText; } set { mText = value ?? ""; UpdateLabel(); } }

	// while selected the label shows the caret after the text
	public bool selected { get { return mSelected; } set { mSelected = value; UpdateLabel(); } }

	void UpdateLabel() { label.text = mSelected ? mText + caratChar : mText; }

	void OnSelect(bool isSelected) { selected = isSelected; }

	// typed characters: backspace removes one, Enter submits and deselects
	void OnInput(string input)
	{
		foreach (char c in input) {
			if (c == '\b') {
				if (mText.Length > 0) mText = mText.Substring(0, mText.Length - 1);
			} else if (c == '\n' || c == '\r') {
				selected = false;
				(eventReceiver != null ? eventReceiver : gameObject).SendMessage(functionName, mText, SendMessageOptions.DontRequireReceiver);
			} else if (c >= ' ') {
				mText += c;
			}
		}
		UpdateLabel();
	}
}
