/*
 * Detects a short stroke inside a rectangle of touch coordinates and sends cbFuncName to cbTarget
 * at most once per touch. A touch must begin inside the bounds. While the touch is held, frame
 * time and moved distance inside the bounds add up. Once both reach their thresholds, the message
 * fires and measuring stops until the touch is released. Nothing is processed while DataManager's
 * touchGuardCount is above zero.
 */
using System;
using UnityEngine;

public class Stroke : MonoBehaviour {
	private const float JUDGE_TIME = 0.02f;
	private const float JUDGE_DISTANCE = 1.0f;

	public float touchLimmitUp = 0f;
	public float touchLimmitBottom = 960f;
	public float touchLimmitLeft = 0f;
	public float touchLimmitRight = 640f;
	public GameObject cbTarget = null;
	public string cbFuncName = string.Empty;
	private bool touchFlag;
	private float time;
	private float distance;
	private Vector2 lastPos;
	private bool strokeFlag;

	void Start () {
	}

	void Update () {
		// Returning early leaves touchFlag unchanged, so a touch begun before the guard resumes
		// being measured once the guard clears.
		if (DataManager.Instance.touchGuardCount > 0) {
			return;
		}

		if (!touchFlag) {
			if (ResolutionSupport.checkTouch()) {
				Vector2 pos = ResolutionSupport.getTouchPos();

				// The bounds are exclusive, so with the defaults a touch at exactly x = 0 is
				// ignored.
				if (touchLimmitLeft < pos.x && pos.x < touchLimmitRight && touchLimmitUp < pos.y && pos.y < touchLimmitBottom) {
					time = 0;
					distance = 0;
					lastPos = ResolutionSupport.getTouchPos();
					touchFlag = true;
					strokeFlag = false;
				}
			}
		}
		else {
			if (ResolutionSupport.checkTouch()) {
				if (!strokeFlag) {
					Vector2 nowTouchPos = ResolutionSupport.getTouchPos();

					if (touchLimmitLeft < nowTouchPos.x && nowTouchPos.x < touchLimmitRight && touchLimmitUp < nowTouchPos.y && nowTouchPos.y < touchLimmitBottom) {
						// Straight-line distance since the last sample; for example, a move from
						// (10,10) to (13,14) adds 5.
						double moveDistance = Math.Sqrt((lastPos.x - nowTouchPos.x) * (lastPos.x - nowTouchPos.x) + (lastPos.y - nowTouchPos.y) * (lastPos.y - nowTouchPos.y));
						distance += (float)moveDistance;
						// Time only accumulates on frames where the held touch is inside the
						// bounds.
						time += Time.deltaTime;
						lastPos = nowTouchPos;

						if (time >= JUDGE_TIME && distance >= JUDGE_DISTANCE) {
							// cbTarget must be assigned before a stroke can complete.
							cbTarget.SendMessage(cbFuncName);
							strokeFlag = true;
						}
					}
				}
			}
			else {
				// Releasing resets the state, so the next touch can trigger again.
				touchFlag = false;
			}
		}
	}
}
