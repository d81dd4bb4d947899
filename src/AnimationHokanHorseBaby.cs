/*
 * Draws ten buttons, each named after an animation clip. A click cross-fades the object's
 * Animation component to that clip and switches the component's wrap mode to loop.
 */
using UnityEngine;

public class AnimationHokanHorseBaby : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	private void	change(string anim)
	{
		// CrossFade blends from whatever is playing over 0.3 seconds, so switching mid-clip does
		// not snap to the new pose.
		gameObject.animation.CrossFade(anim, 0.3f);
		gameObject.animation.wrapMode = WrapMode.Loop;
	}

	private void	OnGUI()
	{
		if(GUI.Button(new Rect(200, 70, 200, 30), "hidariMukiBaby")){
			change("hidariMukiBaby");
		}
		if(GUI.Button(new Rect(200, 100, 200, 30), "kubiBuruburuBaby")){
			change("kubiBuruburuBaby");
		}
		if(GUI.Button(new Rect(200, 130, 200, 30), "kubiNobasiBaby")){
			change("kubiNobasiBaby");
		}
		if(GUI.Button(new Rect(200, 160, 200, 30), "kubiSukosiBaby")){
			change("kubiSukosiBaby");
		}
		if(GUI.Button(new Rect(200, 190, 200, 30), "kusaBaby")){
			change("kusaBaby");
		}
		if(GUI.Button(new Rect(200, 220, 200, 30), "migiAsiAgeBaby")){
			change("migiAsiAgeBaby");
		}
		if(GUI.Button(new Rect(200, 250, 200, 30), "sleepBaby")){
			change("sleepBaby");
		}
		if(GUI.Button(new Rect(200, 280, 200, 30), "standbyBaby")){
			change("standbyBaby");
		}
		if(GUI.Button(new Rect(200, 310, 200, 30), "tailHappyBaby")){
			change("tailHappyBaby");
		}
		if(GUI.Button(new Rect(200, 340, 200, 30), "tailWhipBaby")){
			// Rows are 30 pixels apart from y=70, so the tenth button lands at y=340.
			change("tailWhipBaby");
		}
	}
}
