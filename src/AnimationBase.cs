using UnityEngine;

/// <summary>
/// Base of the animation controllers over the object's Animation. nowPlayAnimation names the clip
/// that should be playing: the play and change calls start it, and checkStopAnimation fades back
/// to it (crossFadeSpeed seconds) when it is not playing, so a subclass switches clips by setting
/// the name. Speed is the clip speed; speed also applies it to the clip now playing.
/// </summary>
public class AnimationBase : MonoBehaviour
{
	public string nowPlayAnimation;
	public float crossFadeSpeed = 0.3f;
	public float Speed = 1f;

	public float speed
	{
		get { return Speed; }
		set
		{
			Speed = value;
			if (!string.IsNullOrEmpty(nowPlayAnimation) && animation[nowPlayAnimation] != null) animation[nowPlayAnimation].speed = value;
		}
	}

	/// <summary>Adds the clips path + name under their names, each with an event that needs no receiver.</summary>
	public void setAnimationEvent(string[] names, string path)
	{
		foreach (string name in names) {
			AnimationClip clip = Resources.Load(path + name) as AnimationClip;
			if (clip != null) {
				AnimationEvent animationEvent = new AnimationEvent();
				animationEvent.functionName = "animeEventCallBack";
				animationEvent.messageOptions = SendMessageOptions.DontRequireReceiver;
				clip.AddEvent(animationEvent);
			}
			animation.AddClip(clip, name);
		}
	}

	/// <summary>Plays the clip at once from time, with the current Speed.</summary>
	public void playAnimationNow(string name, float time, WrapMode mode)
	{
		nowPlayAnimation = name;
		AnimationState state = animation[name];
		state.wrapMode = mode;
		state.speed = Speed;
		animation.Play(name);
		state.time = time;
	}

	/// <summary>Fades into the clip from its start over crossFadeSpeed seconds.</summary>
	public void changeAnimationNow(string name, WrapMode mode)
	{
		nowPlayAnimation = name;
		AnimationState state = animation[name];
		state.wrapMode = mode;
		state.speed = Speed;
		state.time = 0f;
		animation.CrossFade(name, crossFadeSpeed);
	}

	public bool isAnimation()
	{
		return !string.IsNullOrEmpty(nowPlayAnimation) && animation.IsPlaying(nowPlayAnimation);
	}

	public void checkStopAnimation()
	{
		if (!string.IsNullOrEmpty(nowPlayAnimation) && animation[nowPlayAnimation] != null && !animation.IsPlaying(nowPlayAnimation)) {
			animation.CrossFade(nowPlayAnimation, crossFadeSpeed);
		}
	}

	public void stop()
	{
		animation.Stop();
		nowPlayAnimation = null;
	}
}
