// Stands in for NGUI 2.x UISprite, UISlicedSprite and UIFilledSprite: widgets showing a sprite of an atlas.
using UnityEngine;

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
}

public class UISlicedSprite : UISprite { }

public class UIFilledSprite : UISprite
{
	float mFillAmount = 1f;
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}
