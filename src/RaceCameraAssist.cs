using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Drives the camera's zoom value. It either steps through zoomSets or keeps the target's apparent
/// size constant.
/// </summary>
public class RaceCameraAssist : MonoBehaviour {
	public bool _persistentZoom;
	public float zoom;
	public float delay;
	public float timeValue;
	public float timerValue;
	public float zoomValue;
	public int zoomSetIndex;
	public Vector3[] zoomSets;
	public Transform targetObject;
	private bool canZoom;
	private bool tallyDelayTimer;
	private bool holdingZoomSet;

	// stable variables
	public Vector3 tripodPosition = Vector3.one;
	public float originalDistance;
	public float startZoom = 25.0f;
	public float endZoom = 25.0f;
	public float zoomTime = 1.0f;

	// Update is called once per frame
	void Update () {
		// Persistent mode takes priority. Stepped zooming runs while startZoom and endZoom
		// differ or a hold step is pending.
		if(persistentZoom) {
		    updatePersistentZoom();
		} else if((startZoom != endZoom || holdingZoomSet) && !persistentZoom) { // dynamic zooming based on size
			updateZoom();
		}
		callTimer();
	}

	void updateZoom() {
		if(canZoom) {
			// A zero zoomTime would divide by zero in the per-frame step below.
			if(startZoom != endZoom && zoomTime == 0) zoomTime = 1.0f;

			if(startZoom > endZoom) {
				if(zoomValue > endZoom) {
					timeValue += 0.033f;
					// The step is (start - end) / (30 * zoomTime), so a change takes about 30 *
					// zoomTime frames. For example, 25 to 15 over 2 moves 1/6 per frame for 60
					// frames.
					zoomValue -= (startZoom - endZoom)/(30 * zoomTime);
				} else {
					switchZoomSet();
				}
			} else if(startZoom < endZoom) {
				if(zoomValue < endZoom) {
					timeValue += 0.033f;
					zoomValue += (endZoom - startZoom)/(30 * zoomTime);
				} else {
					switchZoomSet();
				}
			} else {
				switchZoomSet();
			}
			zoom = zoomValue;
		}
	}


	// coroutine for our delayed zoom effects
	IEnumerator zoomDelayTimer() {
		yield return new WaitForSeconds((float)zoomDelay);
		canZoom = true;
	}

	// a persistent zoom motion based on object's distance plus FOV correction
	public bool persistentZoom {
		set {
			_persistentZoom = value;
			// The target's current distance becomes the reference, so set targetObject and
			// tripodPosition before switching modes.
			originalDistance = objectDistanceFromCamera();
		}
		get { return _persistentZoom; }
	}

	/* UPDATE PERSISTENT ZOOM */
	void updatePersistentZoom() {
		float currentDistance = objectDistanceFromCamera();
		// The *100 and /100 cancel, giving startZoom * originalDistance / currentDistance. For
		// example, 25 at double the distance gives 12.5.
		float current = (startZoom/((currentDistance/originalDistance) * 100)) * 100;

		// When both distances are zero the result is NaN, and the previous zoom is kept.
		if(!float.IsNaN(current)) zoom = current;
		
		if(zoom < 1.0f) zoom = 1.0f;
		if(zoom > 100.0f) zoom = 100.0f;
	}

	/** 
	 * TIMER CALL
	 * Counts up the delay timer once per frame and allows
	 * zooming again once the zoom delay has passed.
	 */
	void callTimer() {
		if(tallyDelayTimer) {
			// This adds a fixed 0.033 per frame, not the real elapsed time.
			timerValue += 0.033f;
			if(timerValue >= zoomDelay) {
				canZoom = true;
				tallyDelayTimer = false;
			}
		} 
	}

	// Delay timer, since an external source will
	// authorize a zoom delay this is rather
	// handled as a property.
	public float zoomDelay {
		set {
			delay = value;
			if(value == 0) {
				timerValue = 0;
				canZoom = true;
				tallyDelayTimer = false;
			}
			if(value != 0) {
				canZoom = false;
				timerValue = 0;
				tallyDelayTimer = true;
			}
		}
		get { return delay; }
	}

	// reset all values
	public void resetValues() {
		startZoom = 0.0f;
		endZoom = 0.0f;
		zoomTime = 0.0f;
		timeValue = 0.0f;
		timerValue = 0.0f;
		zoomValue = 0.0f;

		tallyDelayTimer = false;
		holdingZoomSet = false;
		persistentZoom = false;

		zoom = 0.0f;
	}

	/** DISTANCE X->Z, for orienting a Vector3
	 */
	public float objectDistanceFromCamera() {
		float distanceX = 0f;
		float distanceZ = 0f;
		if (targetObject != null) {
			Vector3 targetObjectPosition = targetObject.transform.position;
			distanceX = targetObjectPosition.x - tripodPosition.x;
			distanceZ = targetObject.transform.position.z - tripodPosition.z;
		}
		// Only horizontal distance counts; height is ignored. A missing target gives 0.
		return Mathf.Sqrt(distanceX*distanceX + distanceZ*distanceZ);
	}

	/**
	 * get distance from the camera tripod to a VECTOR
	 */
	public float objectDistanceFromCamera(Vector3 targetLocation) {
		float distanceX = targetLocation.x - tripodPosition.x;
		float distanceZ = targetLocation.z - tripodPosition.z;
		return Mathf.Sqrt(distanceX*distanceX + distanceZ*distanceZ);
	}

	// next index switch
	void switchZoomSet() {
		if(zoomSetIndex >= zoomSets.Length) return;
		// Each set continues from the previous end. x is the end zoom, y the time and z the delay,
		// and a nonzero delay blocks zooming until the timer runs out.
		startZoom = endZoom;
		endZoom = zoomSets[zoomSetIndex].x;
		holdingZoomSet = startZoom == endZoom;
		zoomTime = zoomSets[zoomSetIndex].y;
		zoomDelay = zoomSets[zoomSetIndex].z;
		zoomSetIndex += 1;
	}
}
