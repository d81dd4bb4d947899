/*
 * Plays game audio through one object whose children hold separate sources for the BGM intro, the
 * BGM loop, sound effects and jingles, plus one spawned ambient object per ENV value. Each static
 * play method first reads a per-category PreviewLabs.PlayerPrefs flag and acts only when it is 0.
 * Non-package BGM, ENV and jingle loads run as coroutines: each waits for
 * AssetBundleManager.Instance.useFlag to clear, claims it, steps the loader, and then releases it.
 * Stop and next calls only set fade timers, which Update counts down every frame to scale volumes
 * and stop or destroy sources.
 */
using UnityEngine;
using System.Collections;


/// ////////////////////////////////////////////////////////// //
/// singleton SoundManager
/// playBgm : BGM演奏
/// nextBgm : BGM演奏中に予約したい場合
/// stopBgm : stop
/// isBgm : BGMをチェック
/// playSe : SE演奏
/// playEnv : Env演奏
/// stopEnv : stop
/// isEnv : Envをチェック
/// playJingle : Jingle演奏
/// stopJingle : Jingle停止命令
/// ////////////////////////////////////////////////////////// //
public class SoundManager : MonoBehaviour
{
	/// <summary>
	/// Values 0 to 5 index bgmClipName and bgmVolume. NONE (6) means no track and has no clip name,
	/// so loadPlayBgm exits early for it.
	/// </summary>
	public enum BGM
	{
		TITLE		= 0,
		FARM		= 1,
		STABLE		= 2,
		ONLINE		= 3,
		BIRTHDAY	= 4,
		EVENT_00    = 5,
		NONE,
	}
	
	/// <summary>
	/// Each value indexes seList, so the clips assigned to seList must be in this same order.
	/// </summary>
	public enum SE
	{
		OK = 0,
		NG,
		BACK,
		CLOSE,
		BUTTON_SCROLL,
		GATE_OPEN,
		RECOVERY,
		TRAINING_SLOT_CHANGE,
		WEIGHT_RETURN,
		FOOTSTEPS_TURF0,
		FOOTSTEPS_TURF1,
		FOOTSTEPS_TURF2,
		FOOTSTEPS_DART0,
		FOOTSTEPS_DART1,
		FOOTSTEPS_DART2,
		FOOTSTEPS_DART3,
		QUEST_SUCCESS,
		WHIP,
		HORSE_CHILD_NEIGH,
		HORSE_NEIGH,
		HORSE_UNWILLING,
		HORSE_BREATH,
		SLOT_CHANGE,
		CAMERA_SHUTTER,
		CANCEL,
		GACHA_HIGH,
		GACHA_LOW,
		HORSE_OVERLAP,
		JOCKEY_APPEAR,
		PRESENT_OPEN,
		RACE_RESULT_EFFECT,
		SKILL_FOUND,
		SLOT_STOP,
		THUNDER0,
		THUNDER1,
		TROPHY_OPEN,
	}
	
	/// <summary>
	/// Values index envPrefabName and the per-slot fade and object arrays. Awake sizes those arrays
	/// from the number of names in this enum.
	/// </summary>
	public enum ENV
	{
		CHEER		= 0,	//完走お祝い
		RAIN		= 1,	//雨
		BUZZ		= 2,	//ざわめき
		TRAINING_POOL = 3,  //トレーニングプール
		WINNING_CHEER = 4,  //1着お祝い
	}

	/// <summary>
	/// Values index jingleClipName in declaration order.
	/// </summary>
	public enum JINGLE
	{
		FANFARE_GENERAL,    // ファンファーレ（一般）
		FANFARE_OPEN,       // ファンファーレ（オープン）
		FANFARE_SPECIAL,    // ファンファーレ（特殊）
		FANFARE_G1,         // ファンファーレ（GⅠ）
		FANFARE_TRIUMPHAL_ARCH,   // ファンファーレ（凱旋門）
		FANFARE_DUBAI,      // ファンファーレ（ドバイ）
		VICTORY_GENERAL,    // 勝利騎手コメント（一般）
		VICTORY_SPECIAL,    // 勝利騎手コメント（特殊）
		VICTORY_G1,         // 勝利騎手コメント（GⅠ）
	}

	//ENV用
	private string[] envPrefabName = {
		"env_cheer",
		"env_rain",
		"env_buzz",
        "env_pool",
        "env_winning_cheer",
	};

	//jingle
	private string[] jingleClipName = {
		"fanfare_general",
		"fanfare_open",
		"fanfare_special",
		"fanfare_g1",
		"fanfare_triumphal_arch",
		"fanfare_dubai",
		"victory_general",
		"victory_special",
		"victory_g1",
	};
	
	//BGM用
	private static string[] bgmClipName = {
		"01_title",
		"02_farm",
		"03_stable",
		"04_online",
		"05_birthday",
        "06_event_00",
	};
	
	/// <summary>
	/// Base volume per BGM index. playBgmExecution and the BGM fade in Update multiply by it, so
	/// the first five tracks play at 0.2 and EVENT_00 plays at 1.0.
	/// </summary>
	float[] bgmVolume = {
		0.2f,
		0.2f,
		0.2f,
		0.2f,
		0.2f,
        1.0f,
        1.0f,
	};
	
	private GameObject bgmIntrObj = null;
	private GameObject bgmLoopObj = null;

	private GameObject seObj = null;

	private GameObject jingleObj = null;

	public AudioClip[] seList = null;
	
	private const float jingleVolume = 0.2f;
	
	/// <summary>
	/// Set by the first Awake or by Instance when it creates the prefab. Awake on any later copy
	/// leaves it unchanged.
	/// </summary>
	private static SoundManager _Instance = null;

	/// <summary>
	/// Fade countdown: TimeNow runs from TimeMax down to 0, and the ratio TimeNow/TimeMax gives the
	/// fraction of base volume.
	/// </summary>
	private bool bgmFadeOutFlag = false;
	private float bgmFadeOutTimeNow = 0.0f;
	private float bgmFadeOutTimeMax = 0.0f;

	/// <summary>
	/// Per-ENV slot arrays, allocated in Awake and indexed by (int)ENV.
	/// </summary>
	private bool[] envFadeOutFlag = null;
	private float[] envFadeOutTimeNow = null;
	private float[] envFadeOutTimeMax = null;

	private bool[] envFadeInFlag = null;
	private float[] envFadeInTimeNow = null;
	private float[] envFadeInTimeMax = null;

	private GameObject[] envGameObject = null;

	private bool jingleFadeOutFlag = false;
	private float jingleFadeOutTimeNow = 0.0f;
	private float jingleFadeOutTimeMax = 0.0f;

	/// <summary>
	/// Now is reset to NONE when a fade finishes. Last keeps the most recently started track. Next
	/// is the track Update starts after a fade out.
	/// </summary>
	private BGM bgmNextPlayIndex = BGM.NONE;
	private BGM bgmNowPlayIndex = BGM.NONE;
	private BGM bgmLastPlayIndex = BGM.NONE;

	private object loadFlag = new object();
	
	//BGM処理
	public static void playBgm(BGM index, float volume = 1.0f, bool package = false)
	{
		// A stored nonzero value for this key turns BGM off. A value of 0, which is also the
		// default when the key is absent, allows playback.
		int val = PreviewLabs.PlayerPrefs.GetInt("SOUND_MANAGER_FLAG_BGM", 0);
		if(val == 0){
			SoundManager sndMgr = Instance;
			// Cancels any pending fade, so Update won't stop the new track or start a queued one
			// over it.
			if(sndMgr.bgmFadeOutFlag == true){
				sndMgr.bgmFadeOutFlag = false;
			}
			
			// When package is false, the clips come from an asset bundle through a coroutine. When
			// true, both clips load synchronously from Resources under sounds/bgm/ with _intr and
			// _loop suffixes.
			if(package == false){
				sndMgr.StartCoroutine("loadPlayBgm",index);
			}else{
				AudioClip intrClip = Resources.Load("sounds/bgm/" + bgmClipName[(int)index] + "_intr") as AudioClip;
				AudioClip loopClip = Resources.Load("sounds/bgm/" + bgmClipName[(int)index] + "_loop") as AudioClip;
				sndMgr.playBgmExecution(index, intrClip, loopClip);
			}
		}
	}
	
	/// <summary>
	/// Fades the current track over fadeTime seconds, then Update starts next unless it is NONE. A
	/// fadeTime of 0 ends the track on the next Update.
	/// </summary>
	public static void nextBgm(BGM next = BGM.NONE, float fadeTime = 0.0f)
	{
		SoundManager sndMgr = Instance;
		sndMgr.bgmFadeOutFlag = true;
		sndMgr.bgmFadeOutTimeNow = fadeTime;
		sndMgr.bgmFadeOutTimeMax = fadeTime;
		sndMgr.bgmNextPlayIndex = next;
	}

	/// <summary>
	/// Behaves like nextBgm with NONE: the track stops after the fade and nothing follows it.
	/// </summary>
	public static void stopBgm(float fadeTime = 0.0f)
	{
		SoundManager sndMgr = Instance;
		sndMgr.bgmFadeOutFlag = true;
		sndMgr.bgmFadeOutTimeNow = fadeTime;
		sndMgr.bgmFadeOutTimeMax = fadeTime;
		sndMgr.bgmNextPlayIndex = BGM.NONE;
	}

	/// <summary>
	/// Returns true while either the intro source or the loop source reports that it is playing.
	/// </summary>
	public static bool isBgm()
	{
		SoundManager sndMgr = Instance;
		bool flag = false;
		
		if(sndMgr.bgmIntrObj.audio.isPlaying == true){
			flag = true;
		}
		
		if(sndMgr.bgmLoopObj.audio.isPlaying == true){
			flag = true;
		}
		
		return flag;
	}

	public static BGM getNowBgm()
	{
		SoundManager sndMgr = Instance;
 		return sndMgr.bgmNowPlayIndex;
	}

	public static BGM getNextBgm()
	{
		SoundManager sndMgr = Instance;
 		return sndMgr.bgmNextPlayIndex;
	}

	public static BGM getLastBgm()
	{
		SoundManager sndMgr = Instance;
 		return sndMgr.bgmLastPlayIndex;
	}

	private IEnumerator loadPlayBgm(BGM index)
	{
		// NONE has no clip name, so nothing is loaded or played.
		if(index == BGM.NONE){
			yield break;
		}
		lock(loadFlag){
			AudioClip intrClip = null;
			AudioClip loopClip = null;
			
			// Waits for any other loader to release the shared AssetBundleManager before claiming
			// it.
			while(AssetBundleManager.Instance.useFlag == true){
				yield return 0;
			}
			AssetBundleManager.Instance.useFlag = true;
			
			var iterator = AssetBundleManager.Instance.getLoadIterator(bgmClipName[(int)index]);
			// Advances the manager's loader one step per frame until its loadFlag clears.
			while(AssetBundleManager.Instance.loadFlag == true){
				iterator.MoveNext();
				yield return 0;
			}

			AssetBundle asset = AssetBundleManager.Instance.getAssetBundle();
			// Without a bundle, the title track (index 0) loads from Resources, yet index is still
			// recorded as the playing track.
			if(asset == null){
				intrClip = Resources.Load("sounds/bgm/" + bgmClipName[0] + "_intr") as AudioClip;
				loopClip = Resources.Load("sounds/bgm/" + bgmClipName[0] + "_loop") as AudioClip;
			}else{
				string resourceName = bgmClipName[(int)index];
				intrClip = asset.Load(resourceName + "_intr", typeof(AudioClip)) as AudioClip;
				loopClip = asset.Load(resourceName + "_loop", typeof(AudioClip)) as AudioClip;
                AssetBundleManager.Instance.release(asset);
			}
			
			playBgmExecution(index, intrClip, loopClip);
			
			// Clearing useFlag lets the next waiting load coroutine proceed.
			AssetBundleManager.Instance.useFlag = false;
		}
	}

	private void playBgmExecution(BGM index,AudioClip intrClip,AudioClip loopClip)
	{
		SoundManager sndMgr = Instance;
		// Last keeps this value after a fade resets Now to NONE.
		sndMgr.bgmNowPlayIndex = index;
		sndMgr.bgmLastPlayIndex = index;

		// The intro's length sets the loop delay; with no intro clip the loop starts at once. For
		// example, a 12.5 s intro schedules the loop to begin at 12.5 s.
		float intrTime = 0.0f;
		if(intrClip != null){
			intrTime = intrClip.length;
		}

		{
			var bgmAudioSource = sndMgr.bgmIntrObj.GetComponent<AudioSource>();
			bgmAudioSource.clip = intrClip;
			if(intrClip != null){
				bgmAudioSource.Play();
			}
		}
		
		{
			var bgmAudioSource = sndMgr.bgmLoopObj.GetComponent<AudioSource>();
			bgmAudioSource.clip = loopClip;
			if(loopClip != null){
				bgmAudioSource.PlayDelayed(intrTime);
			}
		}

		// Both sources get the track's base volume, for example 0.2 for FARM.
		sndMgr.bgmIntrObj.audio.volume = 1.0f * bgmVolume[(int)index];
		sndMgr.bgmLoopObj.audio.volume = 1.0f * bgmVolume[(int)index];
		
		// A new track has started, so any queued next track is cleared.
		sndMgr.bgmNextPlayIndex = BGM.NONE;
	}

	//SE処理
	public static void playSe(SE index, float volume = 1.0f)
	{
		int val = PreviewLabs.PlayerPrefs.GetInt("SOUND_MANAGER_FLAG_SE", 0);
		if(val == 0){
			SoundManager sndMgr = Instance;
			// PlayOneShot on the shared SE source lets overlapping effects play together, each
			// scaled by volume.
			sndMgr.seObj.audio.PlayOneShot(sndMgr.seList[(int)index], volume);
		}
	}
	//Env処理
	public static void playEnv(ENV index, float fadeTime = 0.0f)
	{
		int val = PreviewLabs.PlayerPrefs.GetInt("SOUND_MANAGER_FLAG_ENV", 0);
		if(val == 0){
			SoundManager sndMgr = Instance;
			// Loading runs in loadPlayEnv across several frames, so isEnv stays false until it
			// finishes.
			sndMgr.StartCoroutine("loadPlayEnv" , index);
		}
	}

	public static void stopEnv(ENV index, float fadeTime = 0.0f)
	{
		SoundManager sndMgr = Instance;

		// Empty slots are ignored. A fadeTime of 0 destroys the object on the next Update.
		if(sndMgr.envGameObject[(int)index] != null){
			sndMgr.envFadeOutFlag[(int)index] = true;
			sndMgr.envFadeOutTimeNow[(int)index] = fadeTime;
			sndMgr.envFadeOutTimeMax[(int)index] = fadeTime;
		}
	}

	public static void stopEnvAll(float fadeTime = 0.0f)
	{
		SoundManager sndMgr = Instance;
		// Walks every slot so each occupied ENV fades with the same fadeTime.
		var envs = sndMgr.envGameObject.Length;
		for (var i = 0; i < envs; ++i) {
			if(sndMgr.envGameObject[i] != null){
				stopEnv((ENV)i, fadeTime);
			}
		}
	}

	/// <summary>
	/// Affects only a slot that is already loaded. A later reload in loadPlayEnv sets loop back to
	/// true.
	/// </summary>
	public static void setPlayLoopEnv(ENV index, bool flag)
	{
		SoundManager sndMgr = Instance;
		if(sndMgr.envGameObject[(int)index] != null){
			sndMgr.envGameObject[(int)index].audio.loop = flag;
		}
	}

	public static bool isEnv(ENV index)
	{
		SoundManager sndMgr = Instance;
		bool ret = false;
		
		if(sndMgr.envGameObject[(int)index] != null && sndMgr.envGameObject[(int)index].audio.isPlaying == true){
				ret = true;
		}
		
		return ret;
	}

	private IEnumerator loadPlayEnv(ENV index)
	{
		SoundManager sndMgr = Instance;
		lock(loadFlag){
			while(AssetBundleManager.Instance.useFlag == true){
				yield return 0;
			}
			AssetBundleManager.Instance.useFlag = true;
			
			var iterator = AssetBundleManager.Instance.getLoadIterator(sndMgr.envPrefabName[(int)index]);
			while(AssetBundleManager.Instance.loadFlag == true){
				iterator.MoveNext();
				yield return 0;
			}

			AssetBundle asset = AssetBundleManager.Instance.getAssetBundle();
			if(asset != null){
				string resourceName = sndMgr.envPrefabName[(int)index];
				GameObject envObjPrefab = asset.Load(resourceName, typeof(GameObject)) as GameObject;

				// The new instance is parented under this manager object.
				GameObject envObj = Instantiate(envObjPrefab) as GameObject;
				envObj.transform.parent = sndMgr.gameObject.transform;
				
				// Any existing object in the slot is destroyed and replaced, so each ENV holds at
				// most one object.
				if(sndMgr.envGameObject[(int)index] != null){
					Destroy(sndMgr.envGameObject[(int)index]);

					sndMgr.envGameObject[(int)index] = null;
				}
				sndMgr.envGameObject[(int)index] = envObj;
				// Cancels any pending fade out on this slot, so Update won't destroy the new
				// object.
				sndMgr.envFadeOutFlag[(int)index] = false;
				
				// The fade-in starts with zero time remaining, so the next Update sets the volume
				// to 1. The object is silent until then.
				sndMgr.envFadeInFlag[(int)index] = true;
				sndMgr.envFadeInTimeNow[(int)index] = 0.0f;
				sndMgr.envFadeInTimeMax[(int)index] = 0.0f;
				
				envObj.audio.volume = 0.0f;
				envObj.audio.loop = true;
				AssetBundleManager.Instance.release(asset);
			}
			AssetBundleManager.Instance.useFlag = false;
		}
	}

	//Jingle処理
	public static void playJingle(JINGLE index, float volume = 1.0f)
    {
        int val = PreviewLabs.PlayerPrefs.GetInt("SOUND_MANAGER_FLAG_JINGLE" , 0);
        if (val == 0)
        {
            SoundManager sndMgr = Instance;
            // Cancels any running fade, so Update won't stop the new jingle once it starts.
            sndMgr.jingleFadeOutFlag = false;
            sndMgr.StartCoroutine("loadPlayJingle" , index);
        }
    }

    private IEnumerator loadPlayJingle(JINGLE index)
	{
		SoundManager sndMgr = Instance;
		lock(loadFlag){
			AudioClip jingleClip = null;
			while(AssetBundleManager.Instance.useFlag == true){
				yield return 0;
			}
			AssetBundleManager.Instance.useFlag = true;
			
			var iterator = AssetBundleManager.Instance.getLoadIterator(sndMgr.jingleClipName[(int)index]);
			while(AssetBundleManager.Instance.loadFlag == true){
				iterator.MoveNext();
				yield return 0;
			}

			AssetBundle asset = AssetBundleManager.Instance.getAssetBundle();
			if(asset != null){
				string resourceName = sndMgr.jingleClipName[(int)index];
				jingleClip = asset.Load(resourceName, typeof(AudioClip)) as AudioClip;

				var jingleAudioSource = sndMgr.jingleObj.GetComponent<AudioSource>();
				jingleAudioSource.clip = jingleClip;

				// Playback volume is the fixed jingleVolume of 0.2.
				sndMgr.jingleObj.audio.Play();
				sndMgr.jingleObj.audio.volume = jingleVolume;
	            AssetBundleManager.Instance.release(asset);
			}
			AssetBundleManager.Instance.useFlag = false;
		}
	}

	/// <summary>
	/// Update fades the jingle from 0.2 toward 0 over fadeTime, then stops it and clears its clip.
	/// </summary>
	public static void stopJingle(float fadeTime = 0.0F)
	{
		SoundManager sndMgr = Instance;
		sndMgr.jingleFadeOutFlag = true;
		sndMgr.jingleFadeOutTimeNow = fadeTime;
		sndMgr.jingleFadeOutTimeMax = fadeTime;
	}

	void Awake()
	{
		// Only the first instance registers itself. Children named BgmIntr, BgmLoop, Se and Jingle
		// must exist, since each lookup's result is dereferenced.
		if(_Instance == null){
			_Instance = this;
		}

		bgmIntrObj = this.transform.FindChild("BgmIntr").gameObject;
		bgmLoopObj = this.transform.FindChild("BgmLoop").gameObject;
		seObj = this.transform.FindChild("Se").gameObject;
		jingleObj = this.transform.FindChild("Jingle").gameObject;
		// The slot count follows the ENV enum, so each ENV value needs a matching envPrefabName
		// entry.
		int envNum = System.Enum.GetNames(typeof(ENV)).Length;

		int i;
		envFadeOutFlag = new bool[envNum];
		envFadeOutTimeNow = new float[envNum];
		envFadeOutTimeMax = new float[envNum];
		envFadeInFlag = new bool[envNum];
		envFadeInTimeNow = new float[envNum];
		envFadeInTimeMax = new float[envNum];
		envGameObject = new GameObject[envNum];
		
		for(i = 0; i < envNum; i++){
			envFadeOutFlag[i] = false;
			envFadeOutTimeNow[i] = 0.0f;
			envFadeOutTimeMax[i] = 0.0f;

			envFadeInFlag[i] = false;
			envFadeInTimeNow[i] = 0.0f;
			envFadeInTimeMax[i] = 0.0f;
		}
		
		jingleFadeOutFlag = false;
		jingleFadeOutTimeNow = 0.0f;
		jingleFadeOutTimeMax = 0.0f;
		
		DontDestroyOnLoad(gameObject); 
 	}
	
	void Update()
	{
		// With fadeTime 2 at 60 fps, each frame removes about 0.0167 s; with 1 s left, the volume
		// is 0.5 times the track's base.
		if(bgmFadeOutFlag == true){
			bgmFadeOutTimeNow -= Time.deltaTime;
			if(bgmFadeOutTimeNow <= 0.0f){
				bgmFadeOutFlag = false;
				bgmFadeOutTimeNow = 0.0f;

				// Sources are stopped and their clips cleared only if they still report that they
				// are playing.
				bgmNowPlayIndex = BGM.NONE;

				AudioSource bgmAudioSource = null;
				bgmAudioSource = bgmIntrObj.GetComponent<AudioSource>();
				if(bgmAudioSource.isPlaying == true){
					bgmAudioSource.Stop();
					bgmAudioSource.clip = null;
				}

				bgmAudioSource = bgmLoopObj.GetComponent<AudioSource>();
				if(bgmAudioSource.isPlaying == true){
					bgmAudioSource.Stop();
					bgmAudioSource.clip = null;
				}

				if(bgmNextPlayIndex != BGM.NONE){
					// The queued track starts through playBgm, so the BGM setting flag is checked
					// again and the coroutine path loads it.
					playBgm(bgmNextPlayIndex, 1.0f, false);
				}
			}else{
				float volParam = bgmFadeOutTimeNow/bgmFadeOutTimeMax;
				bgmIntrObj.audio.volume = volParam * bgmVolume[(int)bgmNowPlayIndex];
				bgmLoopObj.audio.volume = volParam * bgmVolume[(int)bgmNowPlayIndex];
			}
		}

		int envNum = System.Enum.GetNames(typeof(ENV)).Length;
		for(int i = 0; i < envNum; i++){
			if(envFadeInFlag[i] == true){
				envFadeInTimeNow[i] -= Time.deltaTime;
				if(envFadeInTimeNow[i] <= 0.0f){
					envFadeInFlag[i] = false;
					envFadeInTimeNow[i] = 0.0f;
					envGameObject[i].audio.volume = 1;
				}else{
					float volParam = 1.0f - envFadeInTimeNow[i]/envFadeInTimeMax[i];
					envGameObject[i].audio.volume = volParam;
				}
			}
			
			if(envFadeOutFlag[i] == true){
				// A local reference is kept so the object can still be destroyed after its slot is
				// set to null.
				GameObject gameObject = envGameObject[i];
				envFadeOutTimeNow[i] -= Time.deltaTime;
				if(envFadeOutTimeNow[i] <= 0.0f){
					envFadeOutFlag[i] = false;
					
					envFadeOutTimeNow[i] = 0.0f;
					
					envGameObject[i] = null;
					Destroy(gameObject);
				}else{
					// For example, a fadeTime of 4 with 1 s left gives a volume of 0.25.
					float volParam = envFadeOutTimeNow[i]/envFadeOutTimeMax[i];
					gameObject.audio.volume = volParam;
				}
			}
		}
		
		if(jingleFadeOutFlag == true){
			jingleFadeOutTimeNow -= Time.deltaTime;
			if(jingleFadeOutTimeNow <= 0.0f){
				jingleFadeOutFlag = false;
				jingleFadeOutTimeNow = 0.0f;
				
				AudioSource jingleAudioSource = null;
				jingleAudioSource = jingleObj.GetComponent<AudioSource>();
				if(jingleAudioSource.isPlaying == true){
					jingleAudioSource.Stop();
					jingleAudioSource.clip = null;
				}
			}else{
				// Scaled by jingleVolume, so the jingle fades from 0.2 toward 0.
				float volParam = jingleFadeOutTimeNow/jingleFadeOutTimeMax;
				jingleObj.audio.volume = volParam * jingleVolume;
			}
		}
	}
	
	public static SoundManager Instance
	{
        get
        {
            // On first access with no registered instance, loads prefabs/sounds/soundManager,
            // renames it, and parents it under a Managers object when one exists. Instantiate runs
            // the new object's Awake, which registers it; the assignment below sets the same
            // value.
            if(_Instance == null)
            {
                string resourcePath = "prefabs/sounds/soundManager";
                GameObject obj = Instantiate(Resources.Load(resourcePath)) as GameObject;
                obj.name = "singleton " + typeof(SoundManager).Name;

                GameObject managers = GameObject.Find("Managers");
                if(managers != null){
                    obj.transform.parent = managers.transform;
                }
                
                SoundManager instance = obj.GetComponent<SoundManager>();
                _Instance = instance;
            }

            return _Instance;
        }
        private set
        {
            _Instance = value;
        }
    }
}
