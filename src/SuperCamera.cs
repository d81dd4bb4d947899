using UnityEngine;

/// <summary>
/// Camera rig of the race, training, paddock and farm scenes. Each LateUpdate it steps the zoom
/// (the field of view), moves the camera (sticky follow of the target at stickyDistance,
/// stickyHeight and stickyOrbit degrees from the target's facing, or a glide to targetLocation) and
/// turns it toward the looked-at point (forcedTargetObject, else targetObject, else targetPoint)
/// plus the allowed parts of lookOffset. strictMode or a reached state keeps the camera exactly in
/// place; otherwise it glides and sets stateReached on arrival. snapToView turns at once;
/// otherwise lookSpeed is the share of the turn made each frame (staticLookSpeed), or that share
/// per metre to the point. persistentZoom keeps the target's size by scaling startZoom with its
/// distance.
/// </summary>
public class SuperCamera : SuperGameObject
{
	public Transform targetObject;
	public Transform forcedTargetObject;
	public Vector3 targetPoint;
	public Vector3 lookOffset;
	public bool allowLookOffsetX = true;
	public bool allowLookOffsetY = true;
	public bool allowLookOffsetZ = true;
	public float lookSpeed = 0.1f;
	public bool staticLookSpeed = true;
	public bool snapToView;
	public bool stickToObject;
	public float stickyDistance = 10f;
	public float stickyHeight = 2f;
	public float stickyOrbit;
	public bool strictMode;
	public bool stateReached = true;
	public bool autFlg;
	public float stopY;
	public float zoom = 60f;
	public float startZoom = 60f;
	public float endZoom = 60f;
	public float zoomTime = 1f;
	public float zoomDelay;

	private Camera cam;
	private Vector3 location;
	private bool toLocation;
	private bool persistent;
	private float baseDistance;
	private float lastEndZoom;
	private float zoomWait;
	private Vector3 homePosition;
	private Quaternion homeRotation;
	private float homeZoom, homeNcp, homeFcp;

	public float rotationY
	{
		get { return transform.eulerAngles.y; }
		set { Vector3 r = transform.eulerAngles; r.y = value; transform.eulerAngles = r; }
	}

	public float rotationZ
	{
		get { return transform.eulerAngles.z; }
		set { Vector3 r = transform.eulerAngles; r.z = value; transform.eulerAngles = r; }
	}

	public Vector3 rotation
	{
		get { return transform.eulerAngles; }
		set { transform.eulerAngles = value; }
	}

	public Vector3 scale
	{
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	public Vector3 targetLocation
	{
		get { return location; }
		set { location = value; toLocation = true; stateReached = false; }
	}

	public float FOV
	{
		get { return zoom; }
		set { zoom = startZoom = endZoom = value; }
	}

	public float ncp
	{
		get { return cam.nearClipPlane; }
		set { cam.nearClipPlane = value; }
	}

	public float fcp
	{
		get { return cam.farClipPlane; }
		set { cam.farClipPlane = value; }
	}

	public bool persistentZoom
	{
		get { return persistent; }
		set { persistent = value; baseDistance = lookDistance(); }
	}

	private void Awake()
	{
		cam = GetComponent<Camera>();
		if (cam == null) cam = gameObject.AddComponent<Camera>();
		zoom = startZoom = endZoom = lastEndZoom = homeZoom = cam.fieldOfView;
		homeNcp = cam.nearClipPlane;
		homeFcp = cam.farClipPlane;
		homePosition = transform.position;
		homeRotation = transform.rotation;
	}

	private void LateUpdate()
	{
		updateZoom();
		Transform target = forcedTargetObject != null ? forcedTargetObject : targetObject;
		Vector3 goal = transform.position;
		bool moving = false;
		if (stickToObject && target != null) {
			goal = target.position + Quaternion.Euler(0f, target.eulerAngles.y + stickyOrbit, 0f) * new Vector3(0f, stickyHeight, stickyDistance);
			moving = true;
		} else if (toLocation) {
			goal = location;
			moving = true;
		}
		if (moving) {
			if (strictMode || stateReached) {
				transform.position = goal;
			} else {
				transform.position = transform.position + (goal - transform.position) * 0.1f;
				stateReached = Vector3.Distance(transform.position, goal) < 0.1f;
			}
		}
		if (target != null || targetPoint != Vector3.zero) {
			Vector3 point = target != null ? target.position : targetPoint;
			point = point + new Vector3(allowLookOffsetX ? lookOffset.x : 0f, allowLookOffsetY ? lookOffset.y : 0f, allowLookOffsetZ ? lookOffset.z : 0f);
			if (stopY != 0f) point.y = stopY;
			Quaternion look = Quaternion.LookRotation(point - transform.position);
			float t = staticLookSpeed ? lookSpeed : lookSpeed * Vector3.Distance(point, transform.position);
			transform.rotation = snapToView ? look : Quaternion.Slerp(transform.rotation, look, Mathf.Min(t, 1f));
		}
	}

	private void updateZoom()
	{
		if (endZoom != lastEndZoom) {
			lastEndZoom = endZoom;
			zoomWait = zoomDelay;
		}
		if (persistent) {
			float d = lookDistance();
			if (d > 0f && baseDistance > 0f) zoom = Mathf.Min(Mathf.Max(startZoom * baseDistance / d, 1f), 100f);
		} else if (zoomWait > 0f) {
			zoomWait -= Time.deltaTime;
		} else if (startZoom != endZoom && zoom != endZoom) {
			float step = Mathf.Abs(endZoom - startZoom) / (30f * Mathf.Max(zoomTime, 1f / 30f));
			zoom = zoom < endZoom ? Mathf.Min(zoom + step, endZoom) : Mathf.Max(zoom - step, endZoom);
		}
		cam.fieldOfView = zoom;
	}

	private float lookDistance()
	{
		Transform target = forcedTargetObject != null ? forcedTargetObject : targetObject;
		return target == null ? 0f : Vector3.Distance(target.position, transform.position);
	}

	/// <summary>Sets the follow angle, in degrees from the target's facing.</summary>
	public void orbitFromDegree(float degree)
	{
		stickyOrbit = degree;
	}

	/// <summary>Stops every automatic move and zoom; the camera stays where it is.</summary>
	public void stillCamera()
	{
		stickToObject = false;
		forcedTargetObject = null;
		toLocation = false;
		persistent = false;
		startZoom = endZoom = lastEndZoom = zoom;
		stateReached = true;
	}

	/// <summary>Puts the camera back as it was when the scene began.</summary>
	public void restoreDefaults()
	{
		stillCamera();
		targetObject = null;
		targetPoint = lookOffset = Vector3.zero;
		transform.position = homePosition;
		transform.rotation = homeRotation;
		zoom = startZoom = endZoom = lastEndZoom = homeZoom;
		cam.nearClipPlane = homeNcp;
		cam.farClipPlane = homeFcp;
		strictMode = snapToView = false;
		stopY = 0f;
	}
}
