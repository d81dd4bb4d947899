// Stands in for NGUI 2.x UIButtonColor, UIButton, UIButtonScale, UIButtonOffset, UIButtonSound and UIImageButton: the button parts.
using UnityEngine;

public class UIButtonColor : MonoBehaviour { }

public class UIButton : UIButtonColor
{
	// a disabled button's collider is off, so touches do not reach it
	public bool isEnabled
	{
		get { Collider c = collider; return c != null && c.enabled; }
		set { Collider c = collider; if (c != null) c.enabled = value; }
	}
}

public class UIButtonScale : MonoBehaviour { }

public class UIButtonOffset : MonoBehaviour { }

public class UIButtonSound : MonoBehaviour { }

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;

	void OnPress(bool pressed)
	{
		if (enabled && target != null) target.spriteName = pressed ? pressedSprite : normalSprite;
	}
}
