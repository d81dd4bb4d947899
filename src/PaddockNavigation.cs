/*
 * Controls the left, right and next buttons, hidden from Awake until PaddockManager calls
 * enableUI. Index changes wrap over 12 horses and are pushed to PaddockManager.currentLookIndex.
 * Further presses are then ignored for disableTime seconds.
 */
using UnityEngine;
using System.Collections;

public class PaddockNavigation : MonoBehaviour 
{
	public GameObject buttonLeft;
	public GameObject buttonRight;
	public GameObject buttonNext;
	/// <summary>
	/// maxIndex is set to 12 in Start, the same count PaddockManager creates.
	/// </summary>
	private int maxIndex, currentIndex;
	private bool UIDisabled = false;
	private float disableTime = 1.5f;
	
	// Use this for initialization
	void Awake () 
	{
		disableUI();
	}
	void Start () 
	{
		maxIndex = 12;
		currentIndex = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void enableUI()
	{
		if (buttonLeft != null)
			buttonLeft.SetActive(true);
		if (buttonRight != null)
			buttonRight.SetActive(true);
		if (buttonNext != null)
			buttonNext.SetActive(true);
	}
	
	public void disableUI()
	{
		if (buttonLeft != null)
			buttonLeft.SetActive(false);
		if (buttonRight != null)
			buttonRight.SetActive(false);
		if (buttonNext != null)
			buttonNext.SetActive(false);
	}
	
	void traverseToNextHorse()
	{
		if(UIDisabled)
			return;
	}
	
	void decrementIndex()
	{
		if(UIDisabled)
			return;
		
		// Wraps below zero to the last horse: 0 becomes 11.
		if( currentIndex <= 0)
		{
			currentIndex = maxIndex -1;
		}else
		{
			currentIndex--;
		}
		// Lock length read by reActivateUI: 1.5 seconds after stepping back, 1.7 after stepping
		// forward.
		disableTime = 1.5f;
		updateCurrentViewIndex();
	}
	
	void incrementIndex()
	{	
		if(UIDisabled)
			return;
		
		if(currentIndex >= maxIndex - 1)
		{
			currentIndex = 0;
		}else
		{
			currentIndex++;
		}
		disableTime = 1.7f;
		updateCurrentViewIndex();
	}
	
	void updateCurrentViewIndex()
	{
		// Needs PaddockManager on this same GameObject.
		gameObject.GetComponent<PaddockManager>().currentLookIndex = currentIndex;
		
		// Only presses are blocked; the buttons stay visible.
		UIDisabled = true;
		StartCoroutine("reActivateUI");
	}
	
	IEnumerator reActivateUI()
	{
		yield return new WaitForSeconds(disableTime);
		UIDisabled = false;
	}
}
