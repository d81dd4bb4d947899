/*
 * Covers the screen in black or white at opacity currentFade: after play(), Update moves it toward
 * 1 or 0 each frame and, on reaching either bound, clamps it, stops and fires FADE_END_EVENT.
 */
using UnityEngine;

/// <summary>
/// Full-screen fade in black or white. play() moves currentFade (the cover's opacity) to 1
/// (FADE_IN) or 0 (FADE_OUT) over duration seconds, then fires FADE_END_EVENT.
/// </summary>
public class FadeEffect : MonoBehaviour
{
	public const int FADE_OUT = 0;
	public const int FADE_IN = 1;
	public const int BLACK = 0;
	public const int WHITE = 1;

	public int baseColour;
	public int direction;
	public float duration = 1f;
	public float currentFade;
	public bool isPlaying;
	private Texture2D cover;

	public delegate void EventHandler();
	public event EventHandler FADE_END_EVENT;

	/// <summary>
	/// currentFade is not reset here, so a fade runs on from its present value.
	/// </summary>
	public void play()
	{
		isPlaying = true;
	}

	void Update()
	{
		if (!isPlaying)
		{
			return;
		}
		// With duration 1 and a 0.02 s frame, each step is 0.02, so a full fade takes 50 frames.
		currentFade += (direction == FADE_IN ? 1 : -1) * Time.deltaTime / duration;
		if (currentFade <= 0 || currentFade >= 1)
		{
			currentFade = Mathf.Clamp01(currentFade);
			isPlaying = false;
			if (FADE_END_EVENT != null)
			{
				FADE_END_EVENT();
			}
		}
	}

	void OnGUI()
	{
		if (currentFade <= 0)
		{
			return;
		}
		if (cover == null)
		{
			cover = new Texture2D(1, 1);
			// The pixel is white so that GUI.color alone sets the tint and opacity.
			cover.SetPixel(0, 0, Color.white);
			cover.Apply();
		}
		Color c = (baseColour == WHITE) ? Color.white : Color.black;
		c.a = currentFade;
		GUI.color = c;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), cover, ScaleMode.StretchToFill, true);
		GUI.color = Color.white;
	}
}
