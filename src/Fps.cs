/*
 * Counts frames in Update and, once at least half a second of real time has passed, turns the
 * count into a frames-per-second value that OnGUI draws as a two-digit number on a
 * half-transparent black square offset by the status bar height.
 */
using UnityEngine;

public class Fps : MonoBehaviour {
	private const float	F_INTERVAL		= 0.5f;	// 計測時間

	private int			frame			= 0;
	private float		oldTime			= 0.0f;
	private float		frameRate		= 0.0f;

	Texture2D			tex				= null;
	private bool        draw            =true;

	void Start() {
		oldTime = Time.realtimeSinceStartup;

		// 裏で表示しているGUIが見づらくなるのを防ぐため背景レイヤを出す.
		tex = new Texture2D(1, 1);
		tex.SetPixel(0, 0, new UnityEngine.Color(0,0,0,0.5f));
		tex.Apply();
	}

	void Update()
	{
		++frame;
		float time = Time.realtimeSinceStartup - oldTime;

		// 計測間隔を超えたらFPSを更新.
		if (time >= F_INTERVAL)
		{
			// For example, 31 frames over 0.52 s gives about 59.6, shown as 59 because OnGUI
			// truncates to int.
			frameRate = frame / time;
			oldTime = Time.realtimeSinceStartup;
			frame = 0;
		}
	}

	void OnGUI() {
		if (draw)
		{
			// ステータスバーの高さ.
			float yspace = ResolutionSupport.getStatusBarHeight();

			string fstrOut = string.Empty + ((int)frameRate).ToString("D2");

			//背景
			GUI.DrawTexture(new Rect(0,yspace, 20, 20 ),tex ,ScaleMode.StretchToFill,true);

			//FPS
			GUI.Label(new Rect(0,yspace, 100,20  ),fstrOut  );
		}
	}
}
