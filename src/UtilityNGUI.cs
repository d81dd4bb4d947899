using UnityEngine;

/// <summary>
/// Helpers for the NGUI widgets.
/// </summary>
public class UtilityNGUI
{
	/// <summary>
	/// Puts text in the UILabel of the object with that name.
	/// </summary>
	public static void setTextForUILabel(string name, string text)
	{
		GameObject.Find(name).GetComponent<UILabel>().text = text;
	}
}
