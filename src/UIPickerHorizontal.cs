/*
 * Turns a clipped NGUI panel into a horizontal picker whose scroll object snaps to whole segments.
 * Start adds a collider sized to the panel clip range, so raycasts can hit it, and places the
 * content at the slot given by value. Each Update advances any running tween by one precomputed
 * frame and routes mouse press, drag and release to the handlers. It then writes positionX to the
 * scroll object and derives value from currentSlot, raising CHANGE_EVENT on change. On release,
 * the last drag frame's speed picks how many slots to travel, clamped at both ends, and an
 * ease-out tween carries the content there.
 */
using UnityEngine;
using System.Collections;
public class UIPickerHorizontal : MonoBehaviour {
	private  bool _isEnabled = true;
	private  bool _isMagicEnabled = false;
	
	public GameObject scrollObject;
	private float scrollObjectWidth;
	public int segments;
	public float segmentWidth;
	
	public int value;

	private Camera cam2D;
	private Hashtable tweenData = new Hashtable();
	private float positionX;
	private float	lastX;
	private float	scrollViewX;
	private float	diffX;
	private float	inertiaX;
	private bool isTouching = false;
	private bool canUp = false;
	private bool canMove = false;
	/// <summary>
	/// Slot of the content: 0 at the left end, down to -(segments - 1). value is its negation, and
	/// positionX rests at currentSlot * segmentWidth.
	/// </summary>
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
	
	// Events
	public delegate void EventHandler();
	public event EventHandler CHANGE_EVENT;

	void Start () {
		cam2D = GameObject.Find("Camera(GUI)").GetComponent<Camera>();
		UIPanel panel = gameObject.GetComponent<UIPanel>();
		// This collider, sized to the panel's clip width and height, is what the raycast in Update
		// hits.
		BoxCollider boxCollider = gameObject.AddComponent<BoxCollider>();
		boxCollider.size = new Vector3(panel.clipRange.z, panel.clipRange.w, 0);
		
		currentSlot = value*-1;
		lastValue = currentSlot;
		
		enterFrame = false;
		
		positionX = -segmentWidth*value;
		
		scrollObjectWidth = segments*segmentWidth;
		
		canScroll = true;
	}
	
	void Update () {
		if(isEnabled || isMagicEnabled)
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
					// Each frame takes the next entry of the precomputed values. Once valueIndex
					// passes the last entry (steps + 1), the tween is marked done and cleared, so
					// a 6-step tween runs for 8 frames.
					if(!(bool)tweenData["isItDone"])
					{
						if((int)tweenData["valueIndex"] == (int)tweenData["steps"]+1)
						{
							tweenData["isItDone"] = true;
						}
						else
						{
							float[] values = (float[])tweenData["values"];
							positionX = (float)values[(int)tweenData["valueIndex"]];
							
							tweenData["valueIndex"] = (int)tweenData["valueIndex"]+1;
						}

					}
					
					if((bool)tweenData["isItDone"])
					{
						tweenData.Clear();
						enterFrame = false;
					}
				}
				
				// Tweens still play while only isMagicEnabled is set, but input is read only when
				// isEnabled.
				if (isEnabled) 
				{
					if (Input.GetMouseButtonDown(0)) 
					{
						Ray ray = cam2D.ScreenPointToRay(Input.mousePosition);
						Debug.DrawRay(ray.origin, ray.direction * 10, Color.yellow);
						RaycastHit hit;
						
						if (Physics.Raycast(ray,out hit)) 
						{
							hitObject = hit.collider.gameObject;
							// A press counts when the hit collider is this object or when its
							// grandparent or great-grandparent has this object's name. This lets
							// buttons nested in the content start a drag; the match is by name
							// alone.
							if (hitObject.name ==  this.gameObject.name) 
							{
								onMouseDown(Input.mousePosition.x);
								isTouching = true;
							} 
							else
							{
								if(hitObject.transform.parent!=null && hitObject.transform.parent.transform.parent!=null)
								{
									if (hitObject.transform.parent.transform.parent.name == this.gameObject.name)
									{
										onMouseDown(Input.mousePosition.x);
										isTouching = true;
									} 
									else if(hitObject.transform.parent.transform.parent.transform.parent !=null && hitObject.transform.parent.transform.parent.transform.parent.name == this.gameObject.name) 
									{
										onMouseDown(Input.mousePosition.x);
										isTouching = true;
									}
								}
							}
						}
					}
					
					if (Input.GetMouseButtonUp(0)) 
					{
						onMouseUp(Input.mousePosition.x);
						isTouching = false;
					}
					
					if (isTouching) 
					{
						onMouseMove(Input.mousePosition.x);
					}
				}
				
				scrollObject.transform.localPosition = new Vector3(positionX,scrollObject.transform.localPosition.y,scrollObject.transform.localPosition.z);
				
				// Reduces to -currentSlot, so slot -3 reports value 3.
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
		enterFrame = false;
		canMove = true;
		canUp = true;
		
		inertiaX = 0;
		scrollViewX = positionX;
		touchPoint = mouseX;
		
		if(hitObject != null)
		{
			// The button is held off while touching so that a drag does not trigger it; it is
			// re-enabled after a drag, or on a tap of an enabled button.
			UIButtonMessage btnMsg = hitObject.GetComponent<UIButtonMessage>();
			if(btnMsg != null)
				btnMsg.enabled = false;
		}
	}

	private void onMouseMove(float mouseX) {
		if (canMove && isTouching) {
			// Only the latest frame's movement is kept; onMouseUp uses it as the flick speed.
			diffX = mouseX - lastX;
			lastX = mouseX;
			positionX = scrollViewX + (mouseX-touchPoint);
			
			// Moving more than 10 units from the press point marks the gesture as a drag, which
			// blocks the button tap on release.
			if(Mathf.Abs(touchPoint-mouseX)>10)
			{
				didMove = true;
			}
		}
		
		ensureStop();
	}
	
	private void onMouseUp(float mouseX) {
		if (canUp) {
			canUp = false;
			canMove = false;
			
			if (isTouching) {
				isTouching = false;
				
				inertiaX = diffX;
				float segWidth = segmentWidth;
				
				float absValue = Mathf.Abs(inertiaX);

				// Maps flick speed to slots travelled and tween frames, using bounds of 8.8, 17.6
				// and 33. A last-frame delta of 20 gives 5 slots over 15 steps.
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
					// currentSlot still holds the slot from the press, so this measures how many
					// slots the drag covered. atan passes 1.1 only for a gap of 2 or more (atan(2)
					// is about 1.107), which adds one slot.
					float percentSlot = Mathf.Atan((float)currentSlot - Mathf.Floor(positionX/segmentWidth));
					
					if(Mathf.Abs( percentSlot )>1.1)
						destinationSlot++;
				}
				
				
				// With 5 segments the left stop is -4. A move of 5 slots from slot -3 is cut to 1,
				// ending at -4 * segmentWidth.
				int leftStop = -segments+1;
				
				Hashtable properties = new Hashtable();
				if(inertiaX<0)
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
				else if(inertiaX>0)
				{
					// A rightward flick moves toward slot 0 and is trimmed so it never passes it;
					// at slot 0 nothing is tweened.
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
					// With no movement in the last frame, the content snaps to the slot nearest
					// its current position in 6 steps.
					properties["end"] = Mathf.Round(positionX/segmentWidth)*segmentWidth;
					properties["steps"] = 6;
					tween(properties);
					
					currentSlot = (int)Mathf.Round(positionX/segmentWidth);
				}
				
				
				// A press that never became a drag replays Send, but only for an enabled UIButton
				// that also has a UIButtonMessage.
				if(didMove == false)
				{
					if(hitObject != null)
					{
						UIButtonMessage btnMsg = hitObject.GetComponent<UIButtonMessage>();
						UIButton btn = hitObject.GetComponent<UIButton>();
						if(btn != null && btnMsg!=null && btn.enabled)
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
		tweenData["start"] = (float)positionX;
		tweenData["end"] = (float)properties["end"];
		tweenData["steps"] = (int)properties["steps"];
		tweenData["valueIndex"] = 0;
		tweenData["isItDone"] = false;
		tweenData["values"] = calculateValues((float)tweenData["start"],(float)tweenData["end"],(int)tweenData["steps"]);
		enterFrame = true;
	}
	
	// Determines if view needs to stop riding
	private void ensureStop() {
		// While touching, inertiaX is 0, so the drag stays within [-(segments - 1) * segmentWidth,
		// 0]. With 5 segments of 100 that is -400 to 0, and reaching either bound drops any
		// running tween.
		if (positionX > inertiaX) {
			enterFrame = false;
			positionX = inertiaX;
			tweenData.Clear();
		}
		
		
		if (positionX < inertiaX - scrollObjectWidth + segmentWidth) {
			enterFrame = false;
			positionX = inertiaX - scrollObjectWidth + segmentWidth;
			tweenData.Clear();
		}
		else if(isTouching == false)
			currentSlot = (int)Mathf.Round(positionX/segmentWidth);
		
		scrollObject.transform.localPosition = new Vector3(positionX,scrollObject.transform.localPosition.y,scrollObject.transform.localPosition.z);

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
	/// Ease-out quadratic: with t = i / d it returns b + c * t * (2 - t), going from b at t 0 to b
	/// + c at t 1. For b 0, c -100 and i 3 of 6 it gives -75.
	/// </summary>
	private float outQuad(float t, float b, float c, float d) {
		float a = -c;
		float jj = t/d;
		t = jj;
		return (a * t * (t - 2) + b);
	}

	private void dispatchEvent () {
		if ( CHANGE_EVENT != null ) {
			CHANGE_EVENT(	);
		}
	}

	public bool isEnabled {
		get { return _isEnabled; }
		set { _isEnabled = value; }
	}
	
	public bool isMagicEnabled {
		get { return _isMagicEnabled; }
		set{ _isMagicEnabled = value; }
	}
	
	public int magicScroll {
		set { 
			// Set to -1 so that (currentSlot + 1) is 0 and the target becomes -value *
			// segmentWidth from the left end. currentSlot is then set to match that target.
			currentSlot = -1;
			Hashtable properties = new Hashtable();
			properties["end"] = (currentSlot+1)*segmentWidth-(segmentWidth*value);
			properties["steps"] = 10;
			tween(properties);
			currentSlot = value*-1;
		}
	}
}
