// Stands in for NGUI 2.x UILabel: a text widget.
using System.Text.RegularExpressions;
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }

	public string text = "";
	public UIFont font;
	public Effect effectStyle = Effect.None;

	// printed size in units of the font size: the longest line's characters by the line count, colour tags left out
	public Vector2 relativeSize
	{
		get
		{
			string[] lines = Regex.Replace(text ?? "", @"\[([0-9a-fA-F]{6}|-)\]", "").Split('\n');
			int w = 0;
			foreach (string l in lines) w = Mathf.Max(w, l.Length);
			return new Vector2(w, lines.Length);
		}
	}
}
