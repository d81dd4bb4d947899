/*
 * Fits a 2D GUI camera to a 640-by-960 design area on any screen and shares that fit with other
 * code through static calls. Each LateUpdate recomputes the orthographic size and scale from the
 * screen size. It also works out how far top- and bottom-anchored objects slide when the screen is
 * taller than 960 units (capped at 1136), moves every registered anchor, and tracks touch state to
 * report a release. Static helpers reach the instance by finding the camera object by path and
 * caching it. OnGUI masks everything outside a 640-by-1136 area with black bars unless tablet
 * support is on.
 */
using System;
using UnityEngine;

public class ResolutionSupport : MonoBehaviour
{
	public const float DEFAULT_WIDTH = 640f;
	public const float DEFAULT_HEIGHT = 960f;
	public const float LIMIT_HEIGHT = 1136f;
	private const int FrameGUIDepth = -1000;
	public bool tabletSupport;
	public bool updateLock;
	public int updateLockWait;
	private static ResolutionSupport Script;
	public float CameraScale = 1f;
	public float SlideCount;
	private float statusBarHeight;
	public float anchorUpSlideValue;
	public float anchorBottomSlideValue;
	private System.Collections.ArrayList AnchorUpList = new System.Collections.ArrayList();
	private System.Collections.ArrayList AnchorBottomList = new System.Collections.ArrayList();
	private Texture2D FrameTexture;
	private bool touchStateFlag;
	private bool touchReleaseFlag;
	public static float getSlideCount()
	{
		ResolutionSupport instance = ResolutionSupport.Instance();
		return instance.SlideCount;
	}
	/// <summary>
	/// Places the object at the last computed slide at once, so it is right before the next
	/// LateUpdate. Registering an object twice stores it twice, and each clear call removes only
	/// one copy.
	/// </summary>
	public static void entryAnchorUp(GameObject obj)
	{
		ResolutionSupport instance = ResolutionSupport.Instance();
		instance.AnchorUpList.Add(obj);
		obj.transform.localPosition = new Vector3(0f, instance.anchorUpSlideValue, 0f);
	}
	public static void entryAnchorBottom(GameObject obj)
	{
		ResolutionSupport instance = ResolutionSupport.Instance();
		instance.AnchorBottomList.Add(obj);
		obj.transform.localPosition = new Vector3(0f, instance.anchorBottomSlideValue, 0f);
	}
	public static void clearAnchorUp(GameObject obj)
	{
		ResolutionSupport instance = ResolutionSupport.Instance();
		instance.AnchorUpList.Remove(obj);
	}
	public static void clearAnchorBottom(GameObject obj)
	{
		ResolutionSupport instance = ResolutionSupport.Instance();
		instance.AnchorBottomList.Remove(obj);
	}
	public static void clearAnchorAll()
	{
		ResolutionSupport instance = ResolutionSupport.Instance();
		instance.AnchorUpList.Clear();
		instance.AnchorBottomList.Clear();
	}
	/// <summary>
	/// Reads input directly rather than the per-frame flags, so it is true for as long as any touch
	/// or the left mouse button is held.
	/// </summary>
	public static bool checkTouch()
	{
		bool result = false;
		if (Input.touchCount > 0)
		{
			result = true;
		}
		if (Input.GetMouseButton(0))
		{
			result = true;
		}
		return result;
	}
	/// <summary>
	/// LateUpdate sets this flag when input held last frame is now gone, and it stays set until the
	/// next LateUpdate.
	/// </summary>
	public static bool checkTouchRelease()
	{
		ResolutionSupport instance = ResolutionSupport.Instance();
		return instance.touchReleaseFlag;
	}
	public static Vector2 getTouchPos()
	{
		ResolutionSupport instance = ResolutionSupport.Instance();
		Vector2 zero = new Vector2(0f, 0f);
		bool flag = false;
		if (Input.touchCount > 0)
		{
			zero = Input.GetTouch(0).position;
			flag = true;
		}
		// When a touch and the mouse are both active, the mouse position wins.
		if (Input.GetMouseButton(0))
		{
			zero = Input.mousePosition;
			flag = true;
		}
		if (flag)
		{
			// Converts screen pixels to design units; with no input the result stays (0, 0).
			zero *= instance.CameraScale;
		}
		return zero;
	}
	public static Vector2 getTouchPosUp()
	{
		ResolutionSupport instance = ResolutionSupport.Instance();
		Vector2 touchPos = ResolutionSupport.getTouchPos();
		// Shifts y by the slide so the position lines up with top-anchored objects.
		touchPos.y += instance.SlideCount;
		return touchPos;
	}
	public static Vector2 getTouchPosBottom()
	{
		Vector2 touchPos = ResolutionSupport.getTouchPos();
		return touchPos;
	}
	public static float getStatusBarHeight()
	{
		ResolutionSupport instance = ResolutionSupport.Instance();
		float num = 0f;
		// The status bar height counts only on the iPhone player; on every other platform it is 0.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			num = instance.statusBarHeight;
			num *= instance.CameraScale;
		}
		return num;
	}
	public static void setStatusBarHeight(float height)
	{
		ResolutionSupport instance = ResolutionSupport.Instance();
		instance.statusBarHeight = height;
	}
	public static ResolutionSupport Instance()
	{
		// Once found, the instance is cached; until then, each call runs Find again.
		if (ResolutionSupport.Script == null)
		{
			GameObject gameObject = GameObject.Find("Camera(2D)/Camera(GUI)");
			if (gameObject)
			{
				ResolutionSupport.Script = gameObject.GetComponent<ResolutionSupport>();
			}
		}
		return ResolutionSupport.Script;
	}
	private void Awake()
	{
		this.FrameTexture = new Texture2D(1, 1);
		this.FrameTexture.SetPixel(0, 0, new Color(0f, 0f, 0f, 1f));
		this.FrameTexture.Apply();
	}
	private void LateUpdate()
	{
		bool flag = false;
		// A locked update still lays out for updateLockWait more frames, because the wait is
		// counted down below.
		if (this.updateLock && this.updateLockWait == 0)
		{
			flag = true;
		}
		if (!flag)
		{
			float num = 640f / (float)Screen.width;
			float num2 = 960f / (float)Screen.height;
			float num3 = num;
			if (!this.tabletSupport)
			{
				// Picks the larger ratio so the whole 640-by-960 area fits. For example, 1080x1920
				// gives 0.593 and 0.5, so 0.593 is used. With tablet support, only the width ratio
				// is used.
				if (num > num2)
				{
					num3 = num;
				}
				else
				{
					num3 = num2;
				}
			}
			Camera component = base.gameObject.GetComponent<Camera>();
			component.orthographicSize = num3;
			this.CameraScale = num3;
			// This is the screen height in design units at width 640. For example, 1080x1920 gives
			// about 1138, which is capped to 1136, so the slide is (1136-960)/2 = 88. A 768x1024
			// screen gives a negative slide of about -53, which is kept only with tablet support.
			float num4 = 640f / (float)Screen.width * (float)Screen.height;
			if (num4 > 1136f)
			{
				num4 = 1136f;
			}
			float num5 = (num4 - 960f) / 2f;
			if (!this.tabletSupport && num5 < 0f)
			{
				num5 = 0f;
			}
			this.SlideCount = num5;
			float statusBarHeight = ResolutionSupport.getStatusBarHeight();
			global::System.Collections.IEnumerator enumerator = this.AnchorUpList.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					GameObject gameObject = (GameObject)enumerator.Current;
					gameObject.transform.localPosition = new Vector3(0f, num5 - statusBarHeight, 0f);
				}
			}
			finally
			{
				IDisposable disposable;
				if ((disposable = (enumerator as IDisposable)) != null)
				{
					disposable.Dispose();
				}
			}
			enumerator = this.AnchorBottomList.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					GameObject gameObject2 = (GameObject)enumerator.Current;
					gameObject2.transform.localPosition = new Vector3(0f, 0f - num5, 0f);
				}
			}
			finally
			{
				IDisposable disposable2;
				if ((disposable2 = (enumerator as IDisposable)) != null)
				{
					disposable2.Dispose();
				}
			}
			this.anchorUpSlideValue = num5 - statusBarHeight;
			this.anchorBottomSlideValue = 0f - num5;
		}
		if (this.updateLockWait > 0)
		{
			this.updateLockWait--;
		}
		// The release is detected by comparing the held state from last frame with this frame's
		// input.
		this.touchReleaseFlag = false;
		if (this.touchStateFlag && !ResolutionSupport.checkTouch())
		{
			this.touchReleaseFlag = true;
		}
		this.touchStateFlag = ResolutionSupport.checkTouch();
	}
	private void OnGUI()
	{
		if (this.tabletSupport)
		{
			return;
		}
		GUI.depth = -1000;
		float num = (float)Screen.width / 2f;
		float num2 = (float)Screen.height / 2f;
		// These are half the design width and half the capped height, converted to screen pixels.
		float num3 = 320f / this.CameraScale;
		float num4 = 568f / this.CameraScale;
		// Bars are drawn only when the gap beside the design area is at least one pixel.
		if (num - num3 >= 1f)
		{
			GUI.DrawTexture(new Rect(0f, 0f, num - num3, (float)Screen.height), this.FrameTexture, ScaleMode.StretchToFill, false);
			GUI.DrawTexture(new Rect(num + num3, 0f, (float)Screen.width, (float)Screen.height), this.FrameTexture, ScaleMode.StretchToFill, false);
		}
		if (num2 - num4 >= 1f)
		{
			GUI.DrawTexture(new Rect(0f, 0f, (float)Screen.width, num2 - num4), this.FrameTexture, ScaleMode.StretchToFill, false);
			GUI.DrawTexture(new Rect(0f, num2 + num4, (float)Screen.width, (float)Screen.height), this.FrameTexture, ScaleMode.StretchToFill, false);
		}
	}
}
