/*
 * Drives a horse-and-jockey model's looping clips, footstep sounds and dust. The motion methods
 * store a clip name and speed, and the first of them loads the clips through initialize. Update
 * turns the stored vigor into a clip override, then advances a footstep clock by the clip's
 * playback speed and fires ground-specific clips and dust at fixed points in each loop.
 * playAnimation cross-fades to the stored clip. Start must run before Update so that the dust
 * parent and the sound setting exist.
 */
using UnityEngine;

public class TrainingAnimation : AnimationBase {
	public const int GROUND_TYPE_TURF = 0;
	public const int GROUND_TYPE_DIRT = 1;
	public const int GROUND_TYPE_NONE  = 2; //これに設定するとSEは鳴らなくなる
	private bool hasInitialized = false;
    private int _tVigor;
    public int groundType;
	private float footStepsTime = 0.0f;
	/// <summary>
	/// Index of the last footstep played in this loop; -1 means none yet, and each threshold in
	/// Update fires only while the count is below its own index.
	/// </summary>
	private int footStepsCount = -1;
	private float footStepsPitch = 1.0f;
	private GameObject dustParent = null;

	//SE有効無効フラグ
	private bool seFlag = true;
	
	
	public void run(float speed=1.0f)
	{
		// The first call loads and starts the clip through initialize; later calls only store the
		// name and speed, and in this class the switch itself happens in playAnimation.
		if ( !hasInitialized )
		{
			this.initialize("horseJockeyRun",speed);
		}
		else
		{
			this.animationName = "horseJockeyRun";
			this.speed = speed;
		}
	}
	
	public void spurt(float speed=1.0f)
	{
		if ( !hasInitialized )
		{
			this.initialize("horseJockeySpurt",speed);
		}
		else
		{
			this.animationName = "horseJockeySpurt";
			this.speed = speed;
		}
	}
	
	public void muchiHard(float speed=1.0f)
	{
		if ( !hasInitialized )
		{
			this.initialize("horseJockeySpurtMutiHard",speed);
		}
		else
		{
			this.animationName = "horseJockeySpurtMutiHard";
			this.speed = speed;
		}
	}
	
	public void kakari(float speed=1.0f)
	{
		if ( !hasInitialized )
		{
			this.initialize("horseJockeyKakari",speed);
		}
		else
		{
			this.animationName = "horseJockeyKakari";
			this.speed = speed;
		}
	}
	
	public void initialize( string firstAnimation, float speed = 1.0f, float startTime = 0.0f )
	{
		// Events are registered for all five clips under the horseJockey path before any clip is
		// touched, so firstAnimation must be one of these names.
		string[] jockeyMotion = {
		    "horseJockeyRun",
		    "horseJockeySpurt",
		    "horseJockeySpurtMutiHard",
		    "horseJockeyKakari",
		    "horseJockeyGatein"
		};
		setAnimationEvent(jockeyMotion, @"animations/horse/horseJockey/");
		this.gameObject.animation.wrapMode = WrapMode.Loop;
		this.gameObject.animation[firstAnimation].speed = speed;
		// Start time is random within 0.125 after startTime, so startTime 0 gives 0 to 0.125.
		this.gameObject.animation[firstAnimation].time = UnityEngine.Random.Range( startTime , startTime + 0.125f );
		this.gameObject.animation.Play( firstAnimation );
		this.animationName = firstAnimation;
		this.hasInitialized = true;
	}

	// Use this for initialization
	public void Start () {
		footStepsTime = 0.0f;
		// Turf gives a base pitch between 0.5 and 1.0; every other ground type gives 0.45.
		if( groundType == GROUND_TYPE_TURF )
		{
			footStepsPitch = 0.5f + UnityEngine.Random.Range(0.0f,0.5f);
		}
		else
		{
			footStepsPitch = 0.25f + UnityEngine.Random.Range(0.2f,0.2f);
		}

		// Finds or builds the World/training/dust hierarchy, creating only the missing levels, so
		// the dust spawned in Update has a parent.
		if(dustParent == null) {
			dustParent = GameObject.Find( "World/training/dust" );
			if( dustParent == null ) {
				GameObject world = GameObject.Find("World");
				if(world == null) {
					world = new GameObject();
					world.name = "World";
				}
				GameObject trainingWorld = GameObject.Find("World/training");
				if(trainingWorld == null) {
					trainingWorld = new GameObject();
					trainingWorld.name = "training";
					trainingWorld.transform.parent = world.transform;
				}
				dustParent = new GameObject();
				dustParent.name = "dust";
				dustParent.transform.parent = trainingWorld.transform;
			}
		}

		int seFlagInt = PreviewLabs.PlayerPrefs.GetInt("SOUND_MANAGER_FLAG_SE",0);
		// Any nonzero stored value turns the footstep sounds off, but dust still plays.
		if( seFlagInt != 0 ) {
			seFlag = false;
		}
	}

	// Update is called once per frame
	public void Update () {
		// Vigor overrides the stored clip every frame: tired level 1 forces the spurt clip and
		// level 2 the hard whip clip.
		if( tVigor == (int)TrainingHorseController.VigorType.MUTI_TIRED_1) {
			int spurtNo = UnityEngine.Random.Range(0,3);
			if(spurtNo == 1)this.nowPlayAnimation = "horseJockeySpurt";
			else this.nowPlayAnimation = "horseJockeySpurt";
		} else if( tVigor == (int)TrainingHorseController.VigorType.MUTI_TIRED_2) {
			this.nowPlayAnimation = "horseJockeySpurtMutiHard";
		}

		if(nowPlayAnimation != null && nowPlayAnimation.CompareTo(string.Empty) != 0) {
			footStepsTime += Time.deltaTime * this.animation[nowPlayAnimation].speed;
			
			AudioClip se = null;

			bool effectFlag = false;

			if( groundType == GROUND_TYPE_TURF )
			{
				int seListIndexBase = (int)SoundManager.SE.FOOTSTEPS_TURF0;
				// Thresholds are checked in order, so if one long frame crosses two of them only
				// the later clip plays, while effectFlag stays set. At speed 1: 0.12 plays the
				// first clip with dust, 0.31 the second, and 0.47 the third with dust.
				if( footStepsTime > 0.115f && footStepsCount < 0 ) {
					se = SoundManager.Instance.seList[seListIndexBase];
					footStepsCount = 0;
					effectFlag = true;
				}
				if( footStepsTime > 0.3f && footStepsCount < 1 ) {
					se = SoundManager.Instance.seList[seListIndexBase + 1];
					footStepsCount = 1;
				}
				if( footStepsTime > 0.46 && footStepsCount < 2 ) {
					se = SoundManager.Instance.seList[seListIndexBase + 2];
					footStepsCount = 2;
					effectFlag = true;
				}
			} else if( groundType == GROUND_TYPE_DIRT ) {
				int seListIndexBase = (int)SoundManager.SE.FOOTSTEPS_DART0;
				if( footStepsTime > 0.115f && footStepsCount < 0 ) {
					se = SoundManager.Instance.seList[seListIndexBase];
					footStepsCount = 0;
					effectFlag = true;
				}
				if( footStepsTime > 0.3f && footStepsCount < 1 ) {
					se = SoundManager.Instance.seList[seListIndexBase + 1];
					footStepsCount = 1;
				}
				if( footStepsTime > 0.33f && footStepsCount < 2 ) {
					se = SoundManager.Instance.seList[seListIndexBase + 2];
					footStepsCount = 2;
					effectFlag = true;
				}
				if( footStepsTime > 0.46f && footStepsCount < 3 ) {
					se = SoundManager.Instance.seList[seListIndexBase + 3];
					footStepsCount = 3;
				}
			}

			// The end-of-loop reset sits inside this check, so it happens only when the object has
			// an AudioSource.
			if(this.gameObject.audio != null)
			{
				if( (se != null) && seFlag ) {
					this.gameObject.audio.PlayOneShot(se, 1);
				}
				// Once the clock passes the clip length, the cycle restarts and pitch is re-rolled
				// within 0.05 of the base, so a base of 0.45 gives 0.40 to 0.50.
				if( this.animation[nowPlayAnimation].length < footStepsTime ) {
					footStepsTime = 0.0f;
					footStepsCount = -1;
					this.gameObject.audio.pitch = footStepsPitch - 0.05f + UnityEngine.Random.Range(0.0f,0.1f);
				}
			}

			if( effectFlag ) {
				EffectManager.Instance.startEffect(EffectManager.TYPE.DUST,this.gameObject.transform.position,new Vector3(0.1f,0.1f,0.1f),new Vector3(1.0f,1.0f,1.0f),0.5f,dustParent.transform,EffectManager.MODE.PLAY);	
			}
		}
	}
	
	public void playAnimation()
	{
		// Cross-fades only when the stored clip is not already playing, so repeated calls do not
		// restart it.
		if ( !this.gameObject.animation.IsPlaying(this.nowPlayAnimation) )
		{
			this.gameObject.animation.CrossFade(nowPlayAnimation, this.crossFadeSpeed);
			this.gameObject.animation[nowPlayAnimation].wrapMode = WrapMode.Loop;
			this.gameObject.animation[nowPlayAnimation].speed = this.Speed;
		}
	}
	
	//----------------------
	// imprements functions
	//----------------------
	public string animationName { //✕animationName プロパティの名称（ネーミング）を間違うと、正常に動作しない場合あり
		
		// Backs onto nowPlayAnimation, the name that Update and playAnimation read.
		get { return nowPlayAnimation; }
		set { nowPlayAnimation = value; }
		
	}
    public int tVigor
    {

        get { return _tVigor; }
        set { _tVigor = value; }

    }
}
