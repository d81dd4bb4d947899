/*
 * On Awake, finds the ButtonReturn background and, if it has a UISlicedSprite, switches it to the
 * finish button sprite.
 */
using UnityEngine;

public class RaceOnlineUpperUI : MonoBehaviour {

void Awake()
	{
		GameObject background 	= GameObject.Find("ButtonReturn/Background");
			if(background != null)
			{
				UISlicedSprite sprite = background.GetComponent<UISlicedSprite>();
				if(sprite != null)
				{
					sprite.spriteName = "CommonButtonFinish";
				}
			}
	}//Awake()

}//RaceOnlineUpperUI
