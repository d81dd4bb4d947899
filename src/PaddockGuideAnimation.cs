/*
 * Runs looping walk animations on this object. Awake and initialize each register the same seven
 * clip names under "animations/guide/" through setAnimationEvent, set every clip to loop, then
 * play one clip at speed 1 and store its name in nowPlayAnimation.
 */
using UnityEngine;

public class PaddockGuideAnimation : AnimationBase
{
	
	/// <summary> 初期登録アニメーション	</summary>
	public void initialize(string firstAnimation)
	{
        string[] str = new string[]{
			"guideWalk",
			"guideWalkAbare",
			"guideWalkKaroyaka",
			"guideWalkKubiJouge",
			"guideWalkKubiSita",
			"guideWalkKubiYokofuri",
			"guideWalkSyonbori"
		};
		setAnimationEvent (str , "animations/guide/");
		
		base.gameObject.animation.wrapMode = WrapMode.Loop;
		
		base.gameObject.animation[firstAnimation].speed = 1;
		//初期アニメーション再生
		base.gameObject.animation.Play (firstAnimation);
		nowPlayAnimation = firstAnimation;
	}
	
	public void Awake()
	{
		string[] str = new string[]{
			"guideWalk",
			"guideWalkAbare",
			"guideWalkKaroyaka",
			"guideWalkKubiJouge",
			"guideWalkKubiSita",
			"guideWalkKubiYokofuri",
			"guideWalkSyonbori"
		};
		setAnimationEvent (str , "animations/guide/");
		
		base.gameObject.animation.wrapMode = WrapMode.Loop;
		
		//初期アニメーション
		base.gameObject.animation[str[0]].speed = 1;
		// Awake always starts "guideWalk". Calling initialize afterwards repeats the setup and
		// starts the clip the caller names instead.
		base.gameObject.animation.Play (str[0]);
		nowPlayAnimation = str[0];
	}
	
	public void Update()
	{
	}
}
