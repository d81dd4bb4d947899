using UnityEngine;

/// <summary>
/// Value tween counted in frames: tween(frames, from, to[, type]) restarts it, and each Update moves
/// value one frame along the eased curve until it reaches to and ended is set. ended is true until
/// the first tween.
/// </summary>
public class GachaTween : MonoBehaviour
{
	public enum Type { NONE, OUT_QUADRIC, IN_QUADRIC }
	public enum TweenType { LINEAR, EASE_OUT, EASE_IN }

	public float value;
	public bool ended = true;
	private float from, to;
	private int frames, frame, type;

	public void tween(int frames, float from, float to, int type = 0)
	{
		this.frames = frames;
		this.from = from;
		this.to = to;
		this.type = type;
		frame = 0;
		value = from;
		ended = false;
	}

	public void tween(int frames, float from, float to, TweenType type)
	{
		tween(frames, from, to, (int)type);
	}

	void Update()
	{
		if (ended)
		{
			return;
		}
		frame++;
		float t = Mathf.Clamp01((float)frame / frames);
		if (type == (int)Type.OUT_QUADRIC)
		{
			t = 1 - (1 - t) * (1 - t);
		}
		else if (type == (int)Type.IN_QUADRIC)
		{
			t = t * t;
		}
		value = from + (to - from) * t;
		ended = frame >= frames;
	}
}
