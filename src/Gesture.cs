/*
 * Detects horizontal flicks from ResolutionSupport touch state and notifies registered targets by
 * SendMessage: a rightward flick calls the left callback, a leftward one the right callback. A
 * touch only starts inside the band between touchLimmitUp and touchLimmitBottom, and nothing is
 * tracked while DataManager's touchGuardCount is above zero.
 */
using UnityEngine;

public class Gesture : MonoBehaviour
{
	private const float TOUCH_TIME = 1f;
	private bool touchFlag;
	private Vector2 startPos;
	private Vector2 lastPos;
	private float panelPosX;
	
	// tap callback.
	public GameObject cbLeftTarget = null;
	public string cbLeftFuncName = string.Empty;
	public GameObject cbRightTarget = null;
	public string cbRightFuncName = string.Empty;
	
	private float startTime;
	
	public float touchLimmitUp = 0.0f;
	public float touchLimmitBottom = 960.0f;
	
	private void Start()
	{
	}

	private void Update()
	{
		if( DataManager.Instance.touchGuardCount > 0 )
		{
			return;
		}
		if( !touchFlag )
		{
			if( ResolutionSupport.checkTouch() )
			{
				Vector2 pos = ResolutionSupport.getTouchPos();
				// position limit.
				if( touchLimmitUp < pos.y && pos.y < touchLimmitBottom )
				{
					touchFlag = true;
					startPos = pos;
					lastPos = pos;
					startTime = Time.time;
				}
			}
		}
		else
		{
			if( ResolutionSupport.checkTouch() )
			{
				Vector2 pos = ResolutionSupport.getTouchPos();
				lastPos = pos;
			}
			else
			{
				touchFlag = false;
				Vector2 distance = new Vector2( Mathf.Abs( lastPos.x - startPos.x ), Mathf.Abs( lastPos.y - startPos.y ) );
				// A flick needs more than 100 units of horizontal travel and more than twice the
				// vertical travel, e.g. 150 across and 60 down passes, while 150 across and 80
				// down fails.
				if( distance.x > 100.0f && distance.x > distance.y * 2 )
				{
					if( lastPos.x > startPos.x )
					{
						// The release must also come within TOUCH_TIME (1 second) of the touch
						// start.
						if ( cbLeftTarget != null
							&& Time.time - startTime <= TOUCH_TIME
							)
						{
							cbLeftTarget.SendMessage( cbLeftFuncName );
						}
					}
					else if( lastPos.x < startPos.x )
					{
						if ( cbRightTarget != null
							&& Time.time - startTime <= TOUCH_TIME
							)
						{
							cbRightTarget.SendMessage( cbRightFuncName );
						}
					}
				}
			}
		}
	}

	// flick to left callback.
	public void entryGestureLeft( GameObject obj, string funcName )
	{
		cbLeftTarget = obj;
		cbLeftFuncName = funcName;
	}

	// flick to righy callback.
	public void entryGestureRight( GameObject obj, string funcName )
	{
		cbRightTarget = obj;
		cbRightFuncName = funcName;
	}
}
