/*
 * Debug panel with one button per walk animation. Pressing a button cross-fades the object's
 * Animation component to that clip over 0.3 seconds and sets the component's wrap mode to loop.
 */
using UnityEngine;

public class AnimationHokanGuide : MonoBehaviour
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
		gameObject.animation.CrossFade(anim, 0.3f);
		gameObject.animation.wrapMode = WrapMode.Loop;
	}

	private void	OnGUI()
	{
		// Buttons sit at x=200 and step down 30 pixels from y=70. Each label is also the clip name
		// passed to change.
		if(GUI.Button(new Rect(200, 70, 200, 30), "walkAbareGuide")){
			change("walkAbareGuide");
		}
		if(GUI.Button(new Rect(200, 100, 200, 30), "walkGuide")){
			change("walkGuide");
		}
		if(GUI.Button(new Rect(200, 130, 200, 30), "walkKaroyakaGuide")){
			change("walkKaroyakaGuide");
		}
		if(GUI.Button(new Rect(200, 160, 200, 30), "walkKubiJougeGuide")){
			change("walkKubiJougeGuide");
		}
		if(GUI.Button(new Rect(200, 190, 200, 30), "walkKubiSitaGuide")){
			change("walkKubiSitaGuide");
		}
	}
}
