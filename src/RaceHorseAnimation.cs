/*
 * Drives a jockey-and-horse rig's animation during a race and its victory scene, and plays the
 * footstep sounds and dust puffs that go with it. The caller runs initialize once, then playMove
 * every frame with the race's time multiplier; playMove picks a clip from the parent RaceHorse's
 * speed and distance. After the race, setVictory must come before the repeated playVictory calls,
 * which step through the two poses and then raise WINNING_RUN_END_POSE. Each frame, Update reads
 * nowPlayAnimation to time footsteps and dust against that clip's playback.
 */
using UnityEngine;
using System.Collections;
using PreviewLabs;
using System;
using System.Runtime.CompilerServices;

public class RaceHorseAnimation : AnimationBase
{
	private RaceHorse horse;
	
	/// <summary>
	/// Step of the playVictory sequence, from 0 to 4; nothing here resets it.
	/// </summary>
	private int victoryIndex = 0;
	private string[] victoryAnimation;
	/// <summary>
	/// Footsteps already played in the current clip cycle. -1 means none yet, and it returns to -1
	/// when footStepsTime passes the clip length.
	/// </summary>
	private int footStepsCount = -1;
	
	private float footStepsTime;
	private float dustTime;
	private int dustCount = -1;
	
	
	/// <summary>
	/// Base pitch chosen in Start; each cycle the audio pitch is set to within 0.05 of it.
	/// </summary>
	private float footStepsPitch = 1.0f;
	
	public int trackGroundType = 0;		// 0:芝 1:ダート
	
	private GameObject dustParent;
	
	public bool isWinningRun = false;

	/// <summary>
	/// Cleared in Start when SOUND_MANAGER_FLAG_SE is nonzero, which mutes footsteps while their
	/// timing still runs.
	/// </summary>
	private bool seFlag = true;
	public bool allowSound = true;

	private int qualityLv;
	
	public delegate void EventHandler();
	
	private EventHandler dm;
	
	/// <summary>
	/// Raised by the last playVictory step; add and remove are synchronized so concurrent
	/// subscriptions do not lose a handler.
	/// </summary>
	public event EventHandler WINNING_RUN_END_POSE
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			dm += value;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			dm -= value;
		}
	}
	
	private void dispatchEvent()
	{
		if (dm != null)
		{
			dm();
		}
	}
	
	/// <summary>
	/// Registers animation events for the listed clips, starts firstAnimation looping at normal
	/// speed, finds the RaceHorse and reads the quality level that gates dust. firstAnimation must
	/// name a clip on the Animation component.
	/// </summary>
	public void initialize( string firstAnimation )
	{
		string[] eventAnimation = new string[]{
			"horseJockeyRun",
			"horseJockeyKakari",
			"horseJockeySpurt",
			"horseJockeyGatein",
			"horseJockeySpurtMutiFusha",
			"horseJockeySpurtMutiHard",
			"horseJockeySpurtMutiNomal",
		};
		
		setAnimationEvent( eventAnimation, "animations/horse/horseJockey/" );
		
		this.gameObject.animation.wrapMode = WrapMode.Loop;
		this.gameObject.animation[firstAnimation].speed = 1.0f;
		this.gameObject.animation.Play( firstAnimation );
		this.nowPlayAnimation = firstAnimation;
		
		// The RaceHorse sits two levels above this rig; if it is missing, playMove and playVictory
		// do nothing.
		horse = transform.parent.parent.GetComponent<RaceHorse>() as RaceHorse;
		
		qualityLv = PreviewLabs.PlayerPrefs.GetInt( "QUALITY_LV", 0 );
	}
	
	//毎フレームの動き
	public void playMove( float multiplier )
	{
		//加速時と通常時のブレンド速度
		if (multiplier < 1) {
			crossFadeSpeed = 3;
		} else {
			crossFadeSpeed = 0.3f;
		}
		
		if (this.horse != null) {				
			
			// Kakari is chosen when the horse's max speed, compared to four decimals, equals the
			// excited default move speed at this multiplier, and the horse is between the start
			// dash and the last spurt point. For example, 0.12345 against 0.12345 matches, but
			// 0.12346 does not.
			if(Mathf.Round(horse.maxSpeed * 10000f) == Mathf.Round(RaceSpeeds.calcMoveDefault(RaceUtility.SPEED_EXCITEMENT_HI * multiplier) * 10000f) 
				&& this.horse.distanceTravelled <= this.horse.lastSpurtDist 
				&& this.horse.distanceTravelled >= this.horse.startDashTotalDist) {
				
				this.nowPlayAnimation = "horseJockeyKakari";
											
			}
			else if(this.horse.distanceTravelled >= this.horse.lastSpurtDist) {
				
				if(this.horse.didFinish == false) {
					
					// Floor of a random value times three gives 0, 1 or 2, so without extra effort
					// only type 1 picks the hard spurt, about one in three. The roll repeats on
					// every call.
					int spurtAnimationType = (int)Mathf.Floor(UnityEngine.Random.value * 3);
	
					if(this.horse.hasExtraEffort) {
					
						this.nowPlayAnimation = "horseJockeySpurtMutiFusha";
						
					} else if(spurtAnimationType == 1) {
						
						this.nowPlayAnimation = "horseJockeySpurtMutiHard";
						
					} else {
												
						this.nowPlayAnimation = "horseJockeySpurt";
	
					}
				}
				else {
					// After the finish the plain spurt is always used.
					this.nowPlayAnimation = "horseJockeySpurt";
				}
				
			}
			else {
						
				this.nowPlayAnimation = "horseJockeyRun";
				
				// スタート後最初になんかの間隔をあけて走る滑らかに動かす為のコード・・・
	
				if(this.gameObject.animation.IsPlaying("horseJockeyGatein")) {
					
					// The crossfade gets shorter as speed grows: speed 1 with multiplier 1 gives
					// spd 1.6 and a fade of 0.1875 s.
					float spd = this.horse.speed * 1.6f * multiplier;
					
					this.gameObject.animation.CrossFade("horseJockeyRun", 0.3f / spd);
					
					this.gameObject.animation["horseJockeyRun"].wrapMode = WrapMode.Loop;
					// Starts the run loop at a random whole-second offset, so horses leaving the
					// gate are out of step.
					this.gameObject.animation["horseJockeyRun"].time = (int)Mathf.Floor(UnityEngine.Random.value * 15 );
				}
				
				//中盤辺りでは、ダッシュ出力の1/2が毎秒が維持できなければ、さらに失速する。
			
				if(Mathf.Round(this.horse.maxSpeed * 10000f) < Mathf.Round(this.horse.middleSpeed*multiplier * 10000f) * 0.50f) {
					// Drops to 0.8 when max speed is under half the multiplied middle speed. With
					// middleSpeed 1, multiplier 1 and maxSpeed 0.4, the test is 4000 < 5000.
					this.gameObject.animation["horseJockeyRun"].speed = 0.8f;
				} else {
					// Otherwise playback follows speed, so maxSpeed 0.5 plays at 1.0.
					this.gameObject.animation["horseJockeyRun"].speed = this.horse.maxSpeed * 2.0f;
				}
				
			}
			
			/* またげスキップ用Patch */
			float tempSpeed = 0.05f;
			// With a multiplier below 1, every race clip is slowed to 0.05, which overrides the
			// speeds set above.
			if(multiplier < 1.0f) {
				this.gameObject.animation[nowPlayAnimation].speed = tempSpeed;
				this.gameObject.animation["horseJockeyKakari"].speed = tempSpeed;
				this.gameObject.animation["horseJockeySpurtMutiFusha"].speed = tempSpeed;
				this.gameObject.animation["horseJockeySpurtMutiHard"].speed = tempSpeed;
				this.gameObject.animation["horseJockeySpurt"].speed = tempSpeed;
				this.gameObject.animation["horseJockeyRun"].speed = tempSpeed;
			}
			
		}		
	}
	
	/// <summary>
	/// Stores the two pose names that playVictory uses as indices 0 and 1 and sets both to normal
	/// speed. Call it before playVictory reaches step 1, or victoryAnimation is null.
	/// </summary>
	public void setVictory( string vpose1, string vpose2 )
	{
		float animSpeed = 1.0f;
		
		victoryAnimation = new string[]{ vpose1, vpose2 };
		
		this.gameObject.animation[ vpose1 ].speed = animSpeed;
		this.gameObject.animation[ vpose2 ].speed = animSpeed;
	}
	
	//シーン遷移後の動き
	public void playVictory()
	{
		crossFadeSpeed = 0.3f;
		
		if(this.horse != null) {
			
			this.horse.isVC = true;
			
			// Moves at most one step per call, so the caller must keep calling it each frame. The
			// order is: run loop, second pose once it plays, first pose, back to second, first
			// again when only the second is playing, then the end event.
			switch( victoryIndex )
			{
				case 0:
				{
					playAnimationNow( "horseJockeyRun", 0.0f, WrapMode.Loop);
					victoryIndex++;
					
					break;
				}
				case 1:
				{
					this.nowPlayAnimation = victoryAnimation[1];
										
					if(this.gameObject.animation.IsPlaying(victoryAnimation[1])) {
						victoryIndex ++;
					}
					
					break;
				}
				case 2:
				{
					this.nowPlayAnimation = victoryAnimation[0];
					
					if(this.gameObject.animation.IsPlaying(victoryAnimation[0])) {
						this.nowPlayAnimation = victoryAnimation[1];
						
						victoryIndex ++;
					}
					
					break;
				}
				case 3:
				{
					if(this.gameObject.animation.IsPlaying(victoryAnimation[1]) && !this.gameObject.animation.IsPlaying(victoryAnimation[0])) {
						
						this.nowPlayAnimation = victoryAnimation[0];
						
						victoryIndex ++;
					}
					
					break;
				}
				case 4:
				{
					// Every call that reaches step 4 raises the event again before stop.
					dispatchEvent();
					
					stop();
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Shows a still victory frame by holding anim at a fixed time with speed 0.
	/// </summary>
	public void playStillVictory( string anim )
	{
		this.nowPlayAnimation = anim;
		
		this.gameObject.animation[anim].time = 0.816999f;
		this.gameObject.animation[anim].speed = 0;
		this.gameObject.animation.Play( anim );
	}
	
	
	/// <summary>
	/// Coroutine that raises the end-pose event after three seconds of scaled time.
	/// </summary>
	private IEnumerator dispatchTemporaryEvent()
	{
		yield return new WaitForSeconds(3.0f);
			
		dispatchEvent();
		
		Debug.Log("Dispatch Event Please!!!!");
	}
	
	void Start()
	{
		// Gives each horse a random phase in [0, 1] so horses do not step together; dust shares
		// the same phase.
		footStepsTime = UnityEngine.Random.Range( 0.0f, 1.0f );
		dustTime = footStepsTime;

		//各モデルで調整
		//芝
		if(trackGroundType == 0)
		{
			// Turf pitch falls between 0.5 and 1.0.
			footStepsPitch = (0.5f+ UnityEngine.Random.Range(0, 0.5f));
		} 
		//ダート
		else 
		{
			// Range(0.2f, 0.2f) returns 0.2, so dirt pitch is 0.45.
			footStepsPitch = (0.25f + UnityEngine.Random.Range(0.2f, 0.2f));
		}
		
		// Reuses or builds the World/race/dust hierarchy so every dust effect has a shared parent.
		if(dustParent == null)
		{
			dustParent = GameObject.Find("World/race/dust");
			if(dustParent == null)
			{
				var world = GameObject.Find("World");
				if(world == null)
				{
					world = new GameObject();
					world.name = "World";
				}

				var race = GameObject.Find("World/race");
				if(race == null)
				{
					race = new GameObject();
					race.name = "race";
					race.transform.parent = world.transform;
				}
				
				dustParent = new GameObject();
				dustParent.name = "dust";
				dustParent.transform.parent = race.transform;
			}
		}
		
		// A nonzero flag turns footstep sounds off; dust still plays.
		int viewSoundFlagSE = PreviewLabs.PlayerPrefs.GetInt( "SOUND_MANAGER_FLAG_SE", 0 );
		
		if(viewSoundFlagSE != 0) {
			seFlag = false;
		}
	}
	
	void Update()
	{
		// During a winning run the base class stop check is skipped.
		if(isWinningRun == false) {
			checkStopAnimation();	
		}
		
		if( (this.nowPlayAnimation != null 
			&& this.nowPlayAnimation.CompareTo(string.Empty) != 0) 
			|| isWinningRun == true)
		{
			// Reached when isWinningRun is set with no clip, which would otherwise throw on the
			// comparisons below.
			if( this.nowPlayAnimation == null )
				return;
			
			bool playSEdust = true;
			
			// Gate-in and the victory-pose clips make no footsteps or dust, unless this is a
			// winning run.
			if(this.nowPlayAnimation.CompareTo("horseJockeyGatein") == 0 
				|| this.nowPlayAnimation.CompareTo("horseJockeyRunVpose2Left") == 0 
				|| this.nowPlayAnimation.CompareTo("horseJockeyRunVposeLeft") == 0 
				|| this.nowPlayAnimation.CompareTo("horseJockeyRunVpose2Right") == 0 
				|| this.nowPlayAnimation.CompareTo("horseJockeyRunVposeRight") == 0) {
					playSEdust = false;
			}
			
			if(isWinningRun == true) {
				playSEdust = true;
			}
			
			if(playSEdust && allowSound)
			{
				// Advances in clip time, so faster playback steps faster. deltaTime 0.016 at speed
				// 2 adds 0.032, which passes 0.115 on the fourth frame.
				footStepsTime += Time.deltaTime * base.animation[ this.nowPlayAnimation ].speed;
				AudioClip stepsSE = null;
				
				//芝
				if(trackGroundType == 0) 
				{
					int indexOfSteps = 9;
					
					// Each threshold fires once per cycle. If one frame crosses several, the later
					// assignment wins and only that clip plays.
					if( footStepsTime > 0.115f && footStepsCount < 0) {
						stepsSE = SoundManager.Instance.seList[ indexOfSteps ];
						footStepsCount = 0;
					}
					if( footStepsTime > 0.3f && footStepsCount < 1) {
						stepsSE = SoundManager.Instance.seList[ indexOfSteps + 1 ];
						footStepsCount = 1;
					}
					if( footStepsTime > 0.46 && footStepsCount < 2) {
						stepsSE = SoundManager.Instance.seList[ indexOfSteps + 2 ];
						footStepsCount = 2;
					}
				}
				//ダート
				else 
				{
					int indexOfSteps = 12;
					
					if( footStepsTime > 0.115f && footStepsCount < 0) {
						stepsSE = SoundManager.Instance.seList[ indexOfSteps ];
						footStepsCount = 0;
					}
					if( footStepsTime > 0.3f && footStepsCount < 1) {
						stepsSE = SoundManager.Instance.seList[ indexOfSteps + 1 ];
						footStepsCount = 1;
					}
					if( footStepsTime > 0.33f && footStepsCount < 2) {
						stepsSE = SoundManager.Instance.seList[ indexOfSteps + 2 ];
						footStepsCount = 2;
					}
					if( footStepsTime > 0.46f && footStepsCount < 3) {
						stepsSE = SoundManager.Instance.seList[ indexOfSteps + 3 ];
						footStepsCount = 3;	
					}
				}
				
						
				if(this.gameObject.audio != null) {
						if(stepsSE != null && seFlag == true) {				
							this.gameObject.audio.PlayOneShot(stepsSE, 1.0f);
						}
					
						// Once elapsed time passes the clip length, the cycle restarts and pitch
						// is re-rolled to base ± 0.05.
						if(base.animation[ this.nowPlayAnimation ].length < footStepsTime) {
							footStepsTime = 0;
							footStepsCount = -1;
							
							this.gameObject.audio.pitch = (footStepsPitch-0.05f) + UnityEngine.Random.Range(0, 0.1f);
						}
				}

				// Dust timing advances a fixed 0.033 per frame scaled by clip speed, not
				// deltaTime, so its pace follows frame count rather than real time.
				dustTime += 00.033f * base.animation[ this.nowPlayAnimation ].speed;
				bool playDustSE = false;
				//芝
				if(trackGroundType == 0)
				{
					// Only the 0.115 beat and the 0.46 (turf) or 0.33 (dirt) beat spawn dust; the
					// other counts only mark a beat as passed.
					if( dustTime > 0.115f && dustCount < 0) {	
						dustCount = 0;
						playDustSE = true;
					}
					if( dustTime > 0.3f && dustCount < 1) {
						dustCount = 1;
					}
					if( dustTime > 0.46 && dustCount < 2) {
						dustCount = 2;
						playDustSE = true;
					}
				} 
				//ダート
				else 
				{
					if( dustTime > 0.115f && dustCount < 0) {
						dustCount = 0;
						playDustSE = true;
					}
					if( dustTime > 0.3f && dustCount < 1) {
						dustCount = 1;
					}
					if( dustTime > 0.33f && dustCount < 2) {
						dustCount = 2;
						playDustSE = true;
					}
					if( dustTime > 0.46f && dustCount < 3) {
						dustCount = 3;
					}
				}
				
				if(base.animation[ this.nowPlayAnimation ].length < dustTime) {
					dustTime = 0;
					dustCount = -1;
				}
					
				// Quality level 0 turns dust effects off.
				if(playDustSE == true && 0 < qualityLv) {
					EffectManager.Instance.startEffect( 
						EffectManager.TYPE.DUST, 
						this.gameObject.transform.position, 
						new Vector3(0.1f, 0.1f, 0.1f), 
						new Vector3(1.0f, 1.0f, 1.0f), 
						0.50f, 
						dustParent.transform, 
						EffectManager.MODE.PLAY
					);
				}
			}
		}
	}
	
	/// <summary>
	/// Animation event receiver that only logs the owning object's name.
	/// </summary>
	void animeEventCallBack()
	{
		Debug.Log("call back" + transform.parent.parent.gameObject.name);
	}
}
