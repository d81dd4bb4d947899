/*
 * Fades a full-screen overlay color toward a target color over a given time, and can send a
 * message to a chosen object when the fade ends. The static calls find the one Fade component on
 * "Camera(2D)/Camera(GUI)", store the callback and call startFade, which works out a per-second
 * color change. OnGUI then steps the color on each repaint until it reaches the target. Each step
 * writes the color into a 1x1 texture and into the sprite of a dummy button's "Background" child,
 * which is shown while a fade runs. The callback fields are shared, so a new call replaces any
 * pending callback.
 */
using UnityEngine;

public class Fade : MonoBehaviour
{
	const int FadeGUIDepth = -999;
	
	float FadeTime;
	Color TargetColor = new Color(0,0,0,0);
	
	GUIStyle BackgroundStyle = new GUIStyle();	
	Color CurrentScreenOverlayColor = new Color(0,0,0,0);
	Texture2D FadeTexture ;	
	Color DeltaColor = new Color(0,0,0,0);	
	string CallBackFunc = "";
	
	GameObject ButtonDummy;
	
	GameObject background;
	
	GameObject CallBackTarget;

	void Awake()
	{
		FadeTexture = new Texture2D(1, 1);
		BackgroundStyle.normal.background = FadeTexture;
		ButtonDummy = GameObject.Find("Camera(2D)/Camera(GUI)/Button(Dummy)");
		if(ButtonDummy != null)
		{
			background = ButtonDummy.transform.FindChild("Background").gameObject;
			// Scale the background child to 2048 by 2048 so its sprite spans a wide area when it
			// is tinted.
			background.transform.localScale = new Vector3(2048 , 2048 , 1);
			if(ButtonDummy != null)
			{
				ButtonDummy.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// フェードアウト処理
	/// </summary>
	/// <param name="color">Color.</param>
	/// <param name="time">Time.</param>
	public static void outStart(Color color, float time, GameObject target = null, string func = "")
	{
		Fade script = Instance();
		script.CallBackTarget = target;
		script.CallBackFunc = func;
		Fade.Instance().startFade(color, time);
	}
		
	/// <summary>
	/// フェードイン処理
	/// (実行色から透過)
	/// </summary>
	public static void inStart()
	{
		Fade script = Instance();
		// Reuses the last target color with alpha 0 and the last fade time, so after
		// outStart(black, 0.5) this fades back to transparent black over 0.5 s.
		Color color = new Color(script.TargetColor.r, script.TargetColor.g, script.TargetColor.b, 0 );
		float time = script.FadeTime;
		Fade.inStart(color, time);
	}

	/// <summary>
	/// フェードイン処理
	/// </summary>
	/// <param name="color">Color.</param>
	/// <param name="time">Time.</param>
	public static void inStart(Color color, float time, GameObject target = null, string func = "")
	{
		Fade script = Instance();
		script.CallBackTarget = target;
		script.CallBackFunc = func;
		Fade.Instance().startFade(color, time);
	}
	
	/// <summary>
	/// 現在Fade中かどうかを取得する
	/// </summary>
	/// <returns><c>true</c>, if fade was ised, <c>false</c> otherwise.</returns>
	public static bool isFade()
	{
		Fade script = Instance();
		// Any alpha above zero counts, so a screen held fully covered after a fade-out still
		// reports true.
		if(script.CurrentScreenOverlayColor.a > 0.0f)
		{
			return true;
		}
		return false;
	}
	
	static Fade FadeScript;
	static Fade Instance()
	{
		// The lookup runs only while the cache is empty; later calls reuse the cached component.
		if(FadeScript == null)
		{
			GameObject instance = GameObject.Find("Camera(2D)/Camera(GUI)");
			FadeScript = instance.GetComponent<Fade>();
		}
		return FadeScript;
	}
		
	void OnGUI()
	{
		// OnGUI runs for several events per frame, so stepping only on Repaint advances the fade
		// once per frame.
		if (CurrentScreenOverlayColor != TargetColor && Event.current.type == EventType.Repaint)
		{
			// Snaps to the target once the remaining alpha gap is no larger than this frame's
			// step; e.g. with alpha changing 2 per second and a 0.016 s frame, the step is 0.032,
			// so a gap of 0.02 snaps.
			if (Mathf.Abs(CurrentScreenOverlayColor.a - TargetColor.a) <= Mathf.Abs(DeltaColor.a) * Time.deltaTime)
			{
				CurrentScreenOverlayColor = TargetColor;
				setScreenOverlayColor(CurrentScreenOverlayColor);
				DeltaColor = new Color(0, 0 , 0, 0);
				
				if(CurrentScreenOverlayColor.a <= 0.1)
				{
					ButtonDummy.SetActive(false);
				}
				if(CallBackFunc != null && CallBackFunc.CompareTo("") != 0)
				{
					CallBackTarget.SendMessage(CallBackFunc);
				}
			}
			else
			{
				setScreenOverlayColor(CurrentScreenOverlayColor + DeltaColor * Time.deltaTime);
			}
		}
		
		// The background sprite is recolored only while the overlay has some alpha.
		if(CurrentScreenOverlayColor.a > 0.0f)
		{
			NGUISupport.changeSpriteColor(background, CurrentScreenOverlayColor);
		}
	}
	
	void setScreenOverlayColor(Color newScreenOverlayColor)
	{
		CurrentScreenOverlayColor = newScreenOverlayColor;
		FadeTexture.SetPixel(0, 0, CurrentScreenOverlayColor);
		FadeTexture.Apply();
	}
	
	void startFade(Color color, float time)
	{
		FadeTime = time;
		TargetColor = color;
		// A zero or negative time applies the color at once and fires the callback within this
		// call.
		if ( time <= 0.0f )
		{
			setScreenOverlayColor(color);
			if(ButtonDummy != null)
			{
				ButtonDummy.SetActive(false);
			}
			if(CallBackFunc != null && CallBackFunc.CompareTo("") != 0)
			{
				CallBackTarget.SendMessage(CallBackFunc);
			}
		}
		else
		{
			// Per-second change; e.g. going from alpha 0 to 1 over 0.5 s gives alpha +2 per
			// second.
			DeltaColor = (TargetColor - CurrentScreenOverlayColor) / time;
			if(ButtonDummy != null)
			{
				ButtonDummy.SetActive(true);
			}
		}
	}
}
