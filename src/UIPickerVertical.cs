/*
 * Vertical picker on a clipped NGUI panel that snaps its scroll object to whole segments, driven
 * by the mouse's y coordinate. Update advances a frame-counted tween and dispatches press, drag
 * and release. It then places the scroll object at -positionY and turns currentSlot into value,
 * raising CHANGE_EVENT on change. Release speed picks how many segments to travel, clamped between
 * slot 0 and the last slot, and SCROLL_STOP_EVENT fires when a tween plays to its end.
 */
using UnityEngine;
using System.Collections;

public class UIPickerVertical : MonoBehaviour {

	private  bool _isEnabled = true;
	/// <summary>
	/// scrollObjectWidth is computed from this in Start, or whenever the segments property is set.
	/// </summary>
	public int _segments;
	public GameObject scrollObject;
	private float scrollObjectWidth;
	public float segmentWidth;
	
	public int value;

	private Camera cam2D;
	private Hashtable tweenData = new Hashtable();
	private float positionY;
	private float	lastY;
	private float	scrollViewY;
	private float	diffY;
	private float	inertiaY;
	private bool isTouching = false;
	private bool canUp = false;
	private bool canMove = false;
	private int currentSlot;
	private int destinationSlot;
	private int duration;
	
	private float STRENGTH_MULTIPLIER = 1.1f;
	
	private bool enterFrame = false;
	private bool canScroll = false;
	
	private int lastValue;
	private float	touchPoint;
	
	private GameObject hitObject;

	private bool didMove = false;

	public delegate void EventHandler();
	public event EventHandler CHANGE_EVENT;
	public event EventHandler SCROLL_STOP_EVENT;

	void Start () {
		cam2D = GameObject.Find("Camera(GUI)").GetComponent<Camera>();
		UIPanel panel = gameObject.GetComponent<UIPanel>();
		BoxCollider boxCollider = gameObject.AddComponent<BoxCollider>();
		boxCollider.size = new Vector3(panel.clipRange.z, panel.clipRange.w, 0);
		
		currentSlot = value*-1;
		lastValue = currentSlot;
		
		enterFrame = false;
		
		positionY = -segmentWidth*value;
		
		scrollObjectWidth = segments*segmentWidth;
		
		canScroll = true;
	}

	void Update () {
		if(isEnabled)
		{
			if (canScroll) 
			{
				if(cam2D == null) 
				{
					canScroll = false;
					Debug.LogError("UIScrollView ( " +gameObject.name+" ) Error: No 2D camera found. Please create one in your scene.");
					return;
				}
				
				if (scrollObject == null) 
				{
					canScroll = false;
					Debug.LogWarning("UIScrollView ( " +gameObject.name+" ) Error: No scroll object set. Please set one in the inspector.");
					return;
				}

				if(enterFrame)
				{
					if(!(bool)tweenData["isItDone"])
					{
						// SCROLL_STOP_EVENT is raised only here, when a tween reaches its last
						// frame. A tween replaced by a new press or cut short by ensureStop never
						// raises it.
						if((int)tweenData["valueIndex"] == (int)tweenData["steps"]+1)
						{
							tweenData["isItDone"] = true;
							dispatchScrollEventEvent();
						}
						else
						{
							float[] values = (float[])tweenData["values"];
							positionY = (float)values[(int)tweenData["valueIndex"]];
							
							tweenData["valueIndex"] = (int)tweenData["valueIndex"]+1;
						}
						
					}
					
					if((bool)tweenData["isItDone"])
					{
						tweenData.Clear();
						enterFrame = false;
					}
				}
				

				if (Input.GetMouseButtonDown(0)) 
				{
					Ray ray = cam2D.ScreenPointToRay(Input.mousePosition);
					Debug.DrawRay(ray.origin, ray.direction * 10, Color.yellow);
					RaycastHit hit;
					
					if (Physics.Raycast(ray,out hit)) 
					{
						hitObject = hit.collider.gameObject;
						// A press counts when the hit object, its grandparent or its
						// great-grandparent carries this object's name.
						if (hitObject.name ==  this.gameObject.name) 
						{
							onMouseDown(Input.mousePosition.y);
							isTouching = true;
						} 
						else
						{
							if(hitObject.transform.parent!=null && hitObject.transform.parent.transform.parent!=null)
							{
								if (hitObject.transform.parent.transform.parent.name == this.gameObject.name)
								{
									onMouseDown(Input.mousePosition.y);
									isTouching = true;
								} 
								else if(hitObject.transform.parent.transform.parent.transform.parent !=null && hitObject.transform.parent.transform.parent.transform.parent.name == this.gameObject.name) 
								{
									onMouseDown(Input.mousePosition.y);
									isTouching = true;
								}
							}
						}
					}
				}
				
				if (Input.GetMouseButtonUp(0)) 
				{
					onMouseUp(Input.mousePosition.y);
					isTouching = false;
				}
				
				if (isTouching) 
				{
					onMouseMove(Input.mousePosition.y);
				}
				
				// positionY is applied negated, so an upward drag, which lowers positionY, moves
				// the content up with the pointer.
				scrollObject.transform.localPosition = new Vector3(scrollObject.transform.localPosition.x,-positionY,scrollObject.transform.localPosition.z);

				value = 0 + segments - currentSlot - segments;
				
				if(lastValue != value)
				{
					lastValue = value;
					dispatchEvent();
				}
			}
		}
	}
	
	private void onMouseDown(float mouseX) {
		if (isEnabled) {
			enterFrame = false;
			canMove = true;
			canUp = true;
			
			inertiaY = 0;
			scrollViewY = positionY;
			touchPoint = mouseX;
			
			if(hitObject != null)
			{
				UIButtonMessage btnMsg = hitObject.GetComponent<UIButtonMessage>();
				if(btnMsg != null)
					btnMsg.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Sets the slot without moving the content. The next Update reports the new value through
	/// CHANGE_EVENT if it differs, and later flicks and magicScroll measure from this slot.
	/// </summary>
	public void changeSlot(int value)
	{
		currentSlot = -value;
	}
	
	private void onMouseMove(float mouseX) {
		if (isEnabled) {
			if (canMove && isTouching) {
				// Only the latest frame's movement is kept; onMouseUp uses it as the flick speed,
				// positive for an upward drag.
				diffY = mouseX - lastY;
				lastY = mouseX;
				positionY = scrollViewY - (mouseX-touchPoint);
				
				if(Mathf.Abs(touchPoint-mouseX)>10)
				{
					didMove = true;
				}
			}
			
			ensureStop();
		}
	}
	
	private void onMouseUp(float mouseX) {
		if (isEnabled && canUp) {
			canUp = false;
			canMove = false;
			
			if (isTouching) {
				isTouching = false;
				
				inertiaY = diffY;
				float segWidth = segmentWidth;
				
				float absValue = Mathf.Abs(inertiaY);
				
				// Flick speed bands at 8.8, 17.6 and 33 pick 1, 2, 5 or 6 segments and a tween of
				// 6 or 15 frames.
				if(absValue<8*STRENGTH_MULTIPLIER)
				{
					destinationSlot = 1;
					duration = 6;
				}
				else if(absValue>8*STRENGTH_MULTIPLIER && absValue<16*STRENGTH_MULTIPLIER)
				{
					destinationSlot = 2;
					duration = 15;
				}
				else if(absValue>16*STRENGTH_MULTIPLIER && absValue<30*STRENGTH_MULTIPLIER)
				{
					destinationSlot = 5;
					duration = 15;
				}
				else 
				{
					destinationSlot = 6;
					duration = 15;
				}
				
				if(absValue<8*STRENGTH_MULTIPLIER)
				{
					// currentSlot is still the slot held at the press, so this compares it with
					// the slot reached by dragging. A gap of 2 or more puts atan above 1.1 and
					// adds one segment.
					float percentSlot = Mathf.Atan((float)currentSlot - Mathf.Floor(positionY/segmentWidth));
					
					if(Mathf.Abs( percentSlot )>1.1)
						destinationSlot++;
				}
				
				
				// With a scroll object 5 segments long this is floor(-5) + 1 = -4, the slot of the
				// last segment.
				int leftStop = (int)Mathf.Floor(0 - scrollObjectWidth / segmentWidth)+1;
				
				Hashtable properties = new Hashtable();
				// An upward flick moves toward leftStop and a downward one toward slot 0. Each is
				// trimmed to stop at that end, and nothing tweens if the content is already there.
				if(inertiaY>0)
				{
					if (currentSlot>leftStop) 
					{
						
						if(currentSlot-destinationSlot<leftStop)
							destinationSlot = currentSlot- leftStop;
						
						properties["end"] = currentSlot*segWidth-(segWidth*destinationSlot);
						properties["steps"] = duration;
						tween(properties);
						
						if(currentSlot-destinationSlot>leftStop)
							currentSlot = currentSlot - destinationSlot;
						else
							currentSlot =leftStop;
					}
				}	
				else if(inertiaY<0)
				{
					if (currentSlot<0) 
					{
						
						if(currentSlot+destinationSlot>0)
							destinationSlot = 0 - currentSlot;
						
						properties["end"] = currentSlot*segWidth+(segWidth*destinationSlot);
						properties["steps"] = duration;
						tween(properties);
						
						if(currentSlot*segWidth+(segWidth*destinationSlot)<1)
							currentSlot = currentSlot + destinationSlot;
						else
							currentSlot =0;
					}
					
				}
				else
				{
					// No movement in the final frame snaps to the slot nearest the current
					// position over 6 frames.
					properties["end"] = Mathf.Round(positionY/segmentWidth)*segmentWidth;
					properties["steps"] = 6;
					tween(properties);
					
					currentSlot = (int)Mathf.Round(positionY/segmentWidth);
				}
				
				
				if(didMove == false)
				{
					// A tap that never became a drag forwards Send to the hit object when it has a
					// UIButtonMessage, then re-enables that component.
					if(hitObject != null)
					{
						UIButtonMessage btnMsg = hitObject.GetComponent<UIButtonMessage>();
						if(btnMsg != null)
						{
							hitObject.SendMessage("Send");	
							btnMsg.enabled = true;
						}
					}
				}
				else if(hitObject != null)
				{
					UIButtonMessage btnMsg = hitObject.GetComponent<UIButtonMessage>();
					if(btnMsg != null)
						btnMsg.enabled = true;
				}
			}
			
			didMove = false;
		}
	}
	
	private void tween(Hashtable properties)
	{
		tweenData["start"] = (float)positionY;
		tweenData["end"] = (float)properties["end"];
		tweenData["steps"] = (int)properties["steps"];
		tweenData["valueIndex"] = 0;
		tweenData["isItDone"] = false;
		tweenData["values"] = calculateValues((float)tweenData["start"],(float)tweenData["end"],(int)tweenData["steps"]);
		enterFrame = true;
	}
	
	private void ensureStop() {
		// During a drag inertiaY is 0, so positionY stays within [segmentWidth -
		// scrollObjectWidth, 0]. Reaching either bound also drops any running tween.
		if (positionY > inertiaY) {
			enterFrame = false;
			positionY = inertiaY;
			tweenData.Clear();
		}
		
		
		if (positionY < inertiaY - scrollObjectWidth + segmentWidth) {
			enterFrame = false;
			positionY = inertiaY - scrollObjectWidth + segmentWidth;
			tweenData.Clear();
		}
		
		scrollObject.transform.localPosition = new Vector3(scrollObject.transform.localPosition.x,positionY,scrollObject.transform.localPosition.z);

	}
	
	private float[] calculateValues(float b, float c,int d)
	{   
		float[] values = new float[d+1];
		for (int i = 0; i <= d; i++) 
		{
			values[i] = outQuad(i, b, c-b, d);
		}
		return values;
	}
	
	/// <summary>
	/// Ease-out quadratic from b to b + c: b + c * t * (2 - t) with t = i / d, so steps shrink
	/// toward the end. For b 0, c 60 and i 2 of 4 it gives 45.
	/// </summary>
	private float outQuad(float t, float b, float c, float d) {
		float a = -c;
		float jj = t/d;
		t = jj;
		return (a * t * (t - 2) + b);
	}
	
	private void dispatchEvent () {
		if ( CHANGE_EVENT != null ) {
			CHANGE_EVENT();
		}
	}

	private void dispatchScrollEventEvent () {
		if ( SCROLL_STOP_EVENT != null ) {
			SCROLL_STOP_EVENT();
		}
	}

	public bool isEnabled {
		get { return _isEnabled; }
		set { _isEnabled = value; }
	}
	
	public int magicScroll {
		set { 
			Hashtable properties = new Hashtable();
			// Moves value segments further from slot 0, measured from currentSlot: from slot -2
			// with value 3 the target is -5 * segmentWidth. currentSlot itself is left unchanged.
			properties["end"] = currentSlot*segmentWidth-(segmentWidth*value);
			properties["steps"] = 10;
			tween(properties);
		}
	}
	
	public int segments {
		get { return _segments; }
		// Keeps scrollObjectWidth, and with it the drag bounds and leftStop, in step with the new
		// count, using segmentWidth as it is at that moment.
		set { _segments = value; scrollObjectWidth = segments*segmentWidth; }
	}
}
