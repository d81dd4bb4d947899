/*
 * Shows the mouse position, multiplied by ResolutionSupport's camera scale, as a label over a
 * translucent box near the screen's top-left corner.
 */
using UnityEngine;

public class MousePosition : MonoBehaviour
{
	Texture2D tex;

	void Awake(){
		tex = new Texture2D(1, 1);
		// A single half-alpha black pixel, which DrawTexture stretches to fill the label's rect.
		tex.SetPixel(0, 0, new Color(0, 0, 0, 0.5f));
		tex.Apply();
	}

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void OnGUI()
	{
		Vector2 pos = Input.mousePosition;
		pos *= ResolutionSupport.Instance().CameraScale;

		GUI.DrawTexture (new Rect (0, 20, 100, 20), tex, ScaleMode.StretchToFill, true);
		GUI.Label (new Rect (0, 20, 100, 20), "(" + pos.x + ", " + pos.y + ")");
	}
}
