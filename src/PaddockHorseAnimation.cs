/// <summary>
/// Plays a looping walk animation on the horse and sounds its footsteps in time with it. Awake
/// starts the default walk, and initialize repeats the setup on a chosen clip. Each Update adds
/// frame time, scaled by the clip's playback speed, to footStepsTime. footStepsCount records which
/// step of the current cycle has sounded, so each threshold fires once. When footStepsTime passes
/// the clip length, both are reset for the next cycle. Start gives each horse a random phase and
/// pitch and reads the sound-effect setting once.
/// </summary>
public class PaddockHorseAnimation : AnimationBase
{
	private UnityEngine.GameObject horseGuide;			//	馬ガイドを代入
	private float		footStepsTime = 0;				//	足音用の時間カウント
	private int			footStepsCount = -1;			//	足音の処理回数
	private float		footStepsPitch = 1.0f;			//	足音のピッチを調整
	
	private bool		seFlag = true;					//	SE再生フラグ
	
	/// <summary>
	/// Clip names registered from the given folder. Each one has its own case in Update's footstep
	/// switch.
	/// </summary>
	private string[] animationNameHorse = new string[]{
		"horseAdultWalk", 
		"horseAdultWalkAbare", 
		"horseAdultWalkKaroyaka", 
		"horseAdultWalkKubiJouge", 
		"horseAdultWalkKubiSita", 
		"horseAdultWalkSyonbori"};
	
	/// <summary>
	/// Same setup as Awake but plays firstAnimation, which must be one of the registered clip
	/// names.
	/// </summary>
	public void initialize(string firstAnimation) {
		this.setAnimationEvent(animationNameHorse, "animations/horse/horseAdult/");
        this.gameObject.animation.wrapMode = UnityEngine.WrapMode.Loop;
        this.gameObject.animation[firstAnimation].speed = 1.0f;
        this.gameObject.animation.Play(firstAnimation);
        this.nowPlayAnimation = firstAnimation;
	}
	
	public void Awake()
	{
		this.setAnimationEvent(animationNameHorse, "animations/horse/horseAdult/");
		this.gameObject.animation.wrapMode = UnityEngine.WrapMode.Loop;
		
        this.gameObject.animation["horseAdultWalk"].speed = 1.0f;
        this.gameObject.animation.Play("horseAdultWalk");
        this.nowPlayAnimation = "horseAdultWalk";
	}
	
	//	スタート
	void Start()
	{
		//	SEの再生場所をランダム化
		footStepsTime = UnityEngine.Random.Range(0.0f, 0.1f);
		//	SEのピッチを馬それぞれに変更
		footStepsPitch = 0.5f + UnityEngine.Random.Range(0.0f, 0.5f);
		this.gameObject.audio.pitch = footStepsPitch;
		
		// Read only here, so a later change to the setting does not reach a horse that has already
		// started. Timing still runs while muted.
		int flag = PreviewLabs.PlayerPrefs.GetInt("SOUND_MANAGER_FLAG_SE", 0);
		//	0：再生
		//	1：消音
		if (flag != 0) {
			seFlag = false;
		}
	}
	
	//	アップデート
	void Update()
	{
		//	足音を管理
		footStepsTime += UnityEngine.Time.deltaTime * base.animation[nowPlayAnimation].speed;
		// If one long frame crosses several thresholds, each matching check runs in turn and only
		// the last clip plays. Example, plain walk: footStepsTime jumping from 0.2 to 0.5 passes
		// 0.25 and 0.42, leaving footStepsCount at 1 and playing seList[9] once.
		UnityEngine.AudioClip seClip = null;
		// Footsteps use seList entries 9 and 10 only.
		int seKind = 9;
		
		//	通常
		switch(nowPlayAnimation)
		{
		case "horseAdultWalk":
		case "horseAdultWalkKubiJouge":
		case "horseAdultWalkKubiSita":
			// Thresholds are in clip seconds, and the count test makes each one fire once per
			// cycle. At 0.3 with count -1, seList[10] plays and count becomes 0, while the 0.42
			// step waits.
			if (footStepsTime > 0.25f && footStepsCount < 0) {
				seClip = SoundManager.Instance.seList[seKind + 1];				// 足音
				footStepsCount = 0;
			}
			
			if (footStepsTime > 0.42f && footStepsCount < 1) {
				seClip = SoundManager.Instance.seList[seKind];
				footStepsCount = 1;
			}
			
			if (footStepsTime > 1.05f && footStepsCount < 2) {
				seClip = SoundManager.Instance.seList[seKind + 1];				// 足音
				footStepsCount = 2;
			}
			
			if (footStepsTime > 1.20f && footStepsCount < 3) {
				seClip = SoundManager.Instance.seList[seKind + 1];				// 足音
				footStepsCount = 3;
			}
			break;
		//	かっこよく
		case "horseAdultWalkKaroyaka":
			if (footStepsTime > 0.21f && footStepsCount < 0) {
				seClip = SoundManager.Instance.seList[seKind + 1];
				footStepsCount = 0;
			}
			
			if (footStepsTime > 0.3f && footStepsCount < 1) {
				seClip = SoundManager.Instance.seList[seKind];
				footStepsCount = 1;
			}
			
			if (footStepsTime > 0.5f && footStepsCount < 2) {
				seClip = SoundManager.Instance.seList[seKind];
				footStepsCount = 2;
			}
			
			if (footStepsTime > 1.0f && footStepsCount < 3) {
				seClip = SoundManager.Instance.seList[seKind + 1];
				footStepsCount = 3;
			}
			break;
		//	あばれる
		case "horseAdultWalkAbare":
			// This clip has eight steps, counts 0 to 7, the last at 2.42.
			if (footStepsTime > 0.22f && footStepsCount < 0) {
				seClip = SoundManager.Instance.seList[seKind + 1];
				footStepsCount = 0;
			}
			
			if (footStepsTime > 0.43f && footStepsCount < 1) {
				seClip = SoundManager.Instance.seList[seKind];
				footStepsCount = 1;
			}
			
			if (footStepsTime > 1.07f && footStepsCount < 2) {
				seClip = SoundManager.Instance.seList[seKind + 1];
				footStepsCount = 2;
			}
			
			if (footStepsTime > 1.22f && footStepsCount < 3) {
				seClip = SoundManager.Instance.seList[seKind];
				footStepsCount = 3;
			}
			
			if (footStepsTime > 1.40f && footStepsCount < 4) {
				seClip = SoundManager.Instance.seList[seKind + 1];
				footStepsCount = 4;
			}
			
			if (footStepsTime > 2.05f && footStepsCount < 5) {
				seClip = SoundManager.Instance.seList[seKind];
				footStepsCount = 5;
			}
			
			if (footStepsTime > 2.28f && footStepsCount < 6) {
				seClip = SoundManager.Instance.seList[seKind + 1];
				footStepsCount = 6;
			}
			
			if (footStepsTime > 2.42f && footStepsCount < 7) {
				seClip = SoundManager.Instance.seList[seKind + 1];
				footStepsCount = 7;
			}
			break;
		//	しょんぼり
		case "horseAdultWalkSyonbori":
			if (footStepsTime > 0.21f && footStepsCount < 0) {
				seClip = SoundManager.Instance.seList[seKind];
				footStepsCount = 0;
			}
			
			if (footStepsTime > 0.40f && footStepsCount < 1) {
				seClip = SoundManager.Instance.seList[seKind + 1];
				footStepsCount = 1;
			}
			
			if (footStepsTime > 1.04f && footStepsCount < 2) {
				seClip = SoundManager.Instance.seList[seKind];
				footStepsCount = 2;
			}
			
			if (footStepsTime > 1.20f && footStepsCount < 3) {
				seClip = SoundManager.Instance.seList[seKind + 1];
				footStepsCount = 3;
			}
			break;
		}
		
		//	音が存在していたら、再生
		if (this.gameObject.audio != null) {
			if (seClip != null && seFlag) {
				this.gameObject.audio.PlayOneShot(seClip);
			}
			
			//	馬の足音時間を一周したら・・・
			if(base.animation[nowPlayAnimation].length < footStepsTime)
			{
				footStepsTime = 0;
				footStepsCount = -1;
			}
		}
	}
}
