// Stands in for NGUI 2.x TweenPosition, TweenScale, TweenRotation, TweenFOV and TweenColor: tween a transform, camera or widget from one value to another.
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = comp.transform.localPosition;
		comp.to = pos;
		return Settle(comp);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void OnUpdate(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = comp.transform.localScale;
		comp.to = scale;
		return Settle(comp);
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float factor) { transform.localRotation = Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), factor); }

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation comp = Begin<TweenRotation>(go, duration);
		comp.from = comp.transform.localRotation.eulerAngles;
		comp.to = rot.eulerAngles;
		return Settle(comp);
	}
}

public class TweenFOV : UITweener
{
	public float from = 60f, to = 60f;

	protected override void OnUpdate(float factor) { camera.fieldOfView = Mathf.Lerp(from, to, factor); }

	public static TweenFOV Begin(GameObject go, float duration, float to)
	{
		TweenFOV comp = Begin<TweenFOV>(go, duration);
		comp.from = comp.camera.fieldOfView;
		comp.to = to;
		return Settle(comp);
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;

	/// <summary>
	/// Only a UIWidget on this object takes the colour in this stub, unlike NGUI 2.x TweenColor,
	/// which also colours a Light or the renderer's material.
	/// </summary>
	protected override void OnUpdate(float factor) { GetComponent<UIWidget>().color = Color.Lerp(from, to, factor); }
}
