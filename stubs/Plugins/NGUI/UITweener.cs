// Stands in for NGUI 2.x UITweener: the base of the tweens; plays once, linearly, over duration seconds of game time.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float mFactor;

	void Update()
	{
		mFactor = duration > 0f ? mFactor + Time.deltaTime / duration : 1f;
		if (mFactor < 1f) {
			OnUpdate(mFactor);
			return;
		}
		// disabled before the call, so a receiver may start it again
		mFactor = 1f;
		OnUpdate(1f);
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}

	// applies the value at factor 0..1
	protected abstract void OnUpdate(float factor);

	// the tween of type T on go, added if missing, started from its beginning with no receiver
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mFactor = 0f;
		comp.duration = duration;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.enabled = true;
		return comp;
	}

	// a zero duration applies the end value at once
	protected static T Settle<T>(T comp) where T : UITweener
	{
		if (comp.duration <= 0f) {
			comp.OnUpdate(1f);
			comp.enabled = false;
		}
		return comp;
	}
}
