/*
 * Plays a merge cut-scene: each phase takes one hidden dummy horse, places it at a start point and
 * tweens it onto the first horse, with camera cuts, a fade flash at contact and a glow colour,
 * then fades out and leaves the scene. Awake builds the horse array and scenery, and Start fills
 * the camera presets and hooks the camera's events. Update waits until scene loading has finished,
 * then drives the phases. The counter phase indexes the horses array, the moves rows and the
 * camPosData keys together, so all three must cover the same phases.
 */
using UnityEngine;
using System;
using System.Collections;

public class GachaMerge : LayerBase
{
	/// <summary>
	/// Horse counts at or below this use playExceptional instead of playNormal's camera cuts; with
	/// two horses only phase 1 plays before the scene ends.
	/// </summary>
	private const int PLAN_B_CAMERA_LIMIT = 2;
	/// <summary>
	/// Camera presets keyed "p" + phase + "x", "y", "z" and "zoom", filled in Start for phases 1 to
	/// 11; a missing key reads as null, which skips the camera move.
	/// </summary>
	private Hashtable camPosData					= new Hashtable();
	private FadeEffect fade							= null;
	private GachaParticleEffect particle			= null;
	private GachaHorses horses						= null;			
	private GachaCamera _camera						= null;
	private GachaTween tweenX						= null;
	private GachaTween tweenZ						= null;
	private BloomEffect bloom						= null;
	private bool loadEnded							= false;
	/// <summary>
	/// Index of the horse currently merging: 0 before the first tween, advanced each time tweenX
	/// finishes, and equal to horseAmount when the scene ends.
	/// </summary>
	private int phase								= 0;
	private bool sceneEnded							= false;
	private bool sceneBegan							= false;
	private JSONObject statusJson					= null;
	/// <summary>
	/// Lets the first contact flash fire even while the opening fade is still playing; later
	/// flashes wait for the fade to stop.
	/// </summary>
	private bool isFirstMerge						= true;
	private SoundManager.BGM previousBGM;

	private int horseAmount							= 2;
	/// <summary>
	/// Start (x, z) for each phase's horse, where the row index is the phase; row 0 belongs to the
	/// target horse and is never read, so the 12 rows cover phases 1 to 11.
	/// </summary>
	private float[,] moves							= new float[,]{{0f, 0f}, 
																   {-2.8f, 4f}, {2f, 7f}, {6f, -5f}, {8.5f, 4f}, {-7.2f, -1f}, {-6f, -6f}, 
																   {-11f, -7f}, {-6f, -6f}, {-1.1f, -14f}, {6f, -10f}, {12f, -10f}};
	
	private void Awake()
	{
		fade					= gameObject.AddComponent<FadeEffect>();
		particle				= gameObject.AddComponent<GachaParticleEffect>();	
		horses					= gameObject.AddComponent<GachaHorses>();
		tweenX					= gameObject.AddComponent<GachaTween>();
		tweenZ					= gameObject.AddComponent<GachaTween>();	
		particle.type			= (int)GachaParticleEffect.Type.AURA;
		
		// In the main scene there is one horse per entry of the "status" array in the scene-change
		// argument, and only the first is built with its coat colour and white-spot values.
		if(Application.loadedLevelName == "SceneMain"){
			JSONObject jsonObject 			= new JSONObject(DataManager.Instance.webView.sceneChangeArg);
			statusJson 						= GachaJSON.getByJsonToJSONObject(jsonObject, "status");
			int amount 						= statusJson.list.Count;
			horses.horses 					= new GameObject[amount];
			
			int i 							= 0;
			foreach (JSONObject status in statusJson.list) {
				if (i == 0) {
					int hairColour 					= GachaJSON.getByJsonToInteger(status, "hair_color");
					int bodySpot					= GachaJSON.getByJsonToInteger(status, "head_whitespot");
					int legSpot_FL					= GachaJSON.getByJsonToInteger(status, "leg_whitespot_fl");
					int legSpot_FR					= GachaJSON.getByJsonToInteger(status, "leg_whitespot_fr");
					int legSpot_BL					= GachaJSON.getByJsonToInteger(status, "leg_whitespot_bl");
					int legSpot_BR					= GachaJSON.getByJsonToInteger(status, "leg_whitespot_br");
					
					// Leg spots are passed in FR, FL, BR, BL order, not the order they were read;
					// the first argument is the slot index plus 2.
					horses.horses[i] 				= horses.createHorse(i + 2, hairColour, bodySpot, legSpot_FR, legSpot_FL, legSpot_BR, legSpot_BL);
				} else {
					// Every other horse is a dummy parked at (10, 10, 0) with its body hidden
					// until its phase moves it.
					horses.horses[i] 				= horses.createDummyHorse(i + 2);
					horses.horses[i].transform.position  = new Vector3(10f, 10f, 0f);
					horses.activateHorseBody(horses.horses[i], false);
					
				}
				
				i++;
			}
		}else{
			// Outside the main scene a fixed set of 11 horses is used, the first with all
			// appearance values 0, so 10 merge phases play.
			horses.horses 					= new GameObject[11];
			
			for (int i = 0; i < horses.horses.Length; i++) {
				if (i == 0) {
					horses.horses[i]		= horses.createHorse(i + 2, 0, 0, 0, 0, 0, 0);
				} else {
					horses.horses[i]		= horses.createDummyHorse(i + 2);
					horses.horses[i].transform.position 	 = new Vector3(10f, 10f, 0f);
					horses.activateHorseBody(horses.horses[i], false);

				}
			}
		}
		
		{
			Sky sky = gameObject.AddComponent<Sky>();
			sky.setupWeather(0, false);
			sky.sky.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
			sky.sky.transform.localPosition = new Vector3(0f, -10f, 0f);
			
			ConveyorGrass conveyorGrass		= gameObject.AddComponent<ConveyorGrass>();
			conveyorGrass.convey 			= true;
			
			
			// Saved so endScene can restore the music that is stopped here.
			previousBGM						= SoundManager.getNowBgm();
			SoundManager.stopBgm(0.0f);
		}
	}
	
	private void Start()
	{
		particle.position				= new Vector3(0f, 1f, 1f);
		horses.positions				= new float[,]{{0f, 0.8f}, {20f, 20f}, {20f, 20f}, {20f, 20f}, {20f, 20f}, {20f, 20f}, 
													   {20f, 20f}, {20f, 20f}, {20f, 20f}, {20f, 20f}, {20f, 20f}, {20f, 20f}};
		
		
		camPosData["p1x"]				= 4.0f;
		camPosData["p1y"]				= 12.0f;
		camPosData["p1z"]				= 9.0f;
		camPosData["p1zoom"]			= 20.0f;
		camPosData["p2x"]				= 4.0f;
		camPosData["p2y"]				= 4.0f;
		camPosData["p2z"]				= 9.0f;
		camPosData["p2zoom"]			= 40.0f;
		camPosData["p3x"]				= 14.0f;
		camPosData["p3y"]				= 40.0f;
		camPosData["p3z"]				= 50.0f;
		camPosData["p3zoom"]			= 17.0f;
		camPosData["p4x"]				= 43.0f;
		camPosData["p4y"]				= 4.0f;
		camPosData["p4z"]				= 3.0f;
		camPosData["p4zoom"]			= 18.0f;
		camPosData["p5x"]				= -32.0f;
		camPosData["p5y"]				= 10.0f;
		camPosData["p5z"]				= 5.0f;
		camPosData["p5zoom"]			= 18.0f;
		camPosData["p6x"]				= 18.0f;
		camPosData["p6y"]				= 32.0f;
		camPosData["p6z"]				= 3.0f;
		camPosData["p6zoom"]			= 28.0f;
		camPosData["p7x"]				= -14.0f;
		camPosData["p7y"]				= 15.0f;
		camPosData["p7z"]				= 29.0f;
		camPosData["p7zoom"]			= 18.0f;
		camPosData["p8x"]				= 24.0f;
		camPosData["p8y"]				= 23.0f;
		camPosData["p8z"]				= 22.0f;
		camPosData["p8zoom"]			= 17.0f;
		camPosData["p9x"]				= -32.0f;
		camPosData["p9y"]				= 11.0f;
		camPosData["p9z"]				= 5.0f;
		camPosData["p9zoom"]			= 18.0f;
		camPosData["p10x"]				= 18.0f;
		camPosData["p10y"]				= 32.0f;
		camPosData["p10z"]				= 3.0f;
		camPosData["p10zoom"]			= 28.0f;
		camPosData["p11x"]				= -5.9f;
		camPosData["p11y"]				= 0.5f;
		camPosData["p11z"]				= 8.3f;
		camPosData["p11zoom"]			= 22.0f;
		
		// The camera is found by name; if no such object exists, _camera stays null and no camera
		// events are hooked.
		GameObject mainCamera			= GameObject.Find("Camera(3D)");
		
		if (mainCamera != null) {
			_camera = mainCamera.gameObject.AddComponent<GachaCamera>();
			_camera.target = horses.horses[0].transform;
			
			// The opening shot sits 10 units along x and 25 along z from the first horse at height
			// 1, turned 180 degrees about y.
			_camera.transform.position = 
				new Vector3(_camera.target.transform.position.x + 10f, 1f, _camera.target.transform.position.z + 25f);
			_camera.zoom = 10f;
			_camera.transform.eulerAngles = new Vector3 (0f, 180f, 0f);
			
			// The camera's end event starts the closing fade, while a skip tap ends the scene at
			// once without it.
			_camera.END_SCENE_EVENT += playFadeOut;
			_camera.SKIP_TAP_EVENT	+= endScene;
		}
		
		horses.glowChildIndex 		= 1;
		horses.glowChildColour 		= Color.red;
		// This overwrites the default of 2, e.g. 11 outside the main scene, which selects
		// playNormal because 11 > PLAN_B_CAMERA_LIMIT.
		horseAmount					= horses.horses.Length;
	}

	private void Update () {
		if (SceneManager.Instance.hasLayerNowLoading()) {
			return;
		} 		
		
		// Runs on the first frame after loading finishes: starts the opening fade from currentFade
		// 1 over duration 2. If the stored HORSE_MIX_FLAG_DIRECT value is 1, the animation is
		// skipped and endScene runs immediately.
		if (!SceneManager.Instance.hasLayerNowLoading() && !loadEnded) {
			loadEnded 				= true;
			sceneBegan				= true;
			fade.baseColour 		= 0;
			fade.duration 			= 2;
			fade.direction 			= 0;
			fade.currentFade		= 1f;
			fade.play();


			Debug.LogWarning("Prefs "+PreviewLabs.PlayerPrefs.GetInt("HORSE_MIX_FLAG_DIRECT"));
			if (PreviewLabs.PlayerPrefs.GetInt("HORSE_MIX_FLAG_DIRECT") == 1) {
				endScene();
			}
		}
		
		if (!SceneManager.Instance.hasLayerNowLoading()) {	
			if (sceneBegan == false) {
				return;
			}
			if (sceneEnded) {
				return;
			}
			
			// Phase is incremented before checkForEndScene, so it compares the new value; with 11
			// horses, phase 11 ends the scene instead of playing.
			if (phase <= horses.horses.Length && tweenX.ended) {
				phase++;
				
				if(checkForEndScene()) {
					return;
				}
				
				updateGlowChild();
				
				if (horseAmount > PLAN_B_CAMERA_LIMIT){
					playNormal();
				}else{
					playExceptional();
				}
				
			}
			
			// While both tweens run, the current horse follows their values each frame and the
			// camera zooms in by a fixed step per frame: 0.35 normally, 0.05 in plan B.
			if (!tweenX.ended && !tweenZ.ended) {
				if (horses.horses[phase] != null) {
				
					horses.horses[phase].transform.position	= new Vector3(
						tweenX.value, horses.horses[phase].transform.position.y, tweenZ.value);
					
					if (horseAmount > PLAN_B_CAMERA_LIMIT){
						_camera.zoom -= 0.35f;
					}else{
						_camera.zoom -= 0.05f;
					}
					
					float distar	= Vector3.Distance(horses.horses[0].transform.position, 
														horses.horses[phase].transform.position);
					// Contact counts only when the horse is between 0.05 and 0.1 units from the
					// first horse; the flash, overlap sound and glow switch-off then fire unless a
					// fade is playing, except on the first merge.
					if (distar > 0.05f && distar < 0.1f && (fade.isPlaying == false || isFirstMerge == true)) {
						playFadeFlash();
						SoundManager.playSe(SoundManager.SE.HORSE_OVERLAP, 1.0f);
						horses.activateGlowHorse(false);
						
						if (isFirstMerge) {
							isFirstMerge	= false;
						}
					} else {
						Debug.Log(distar +", "+ fade.isPlaying);
					}
					// The glow comes back on only while the horse is still over 1 unit away and no
					// fade is playing.
					if (distar > 1.0f && !fade.isPlaying) {
						horses.activateGlowHorse(true);
					}
				} else {
					Debug.LogWarning("Horse @ "+phase+" was null");
				}
			}
		}
	}

	private void OnDestroy()
	{
		Destroy(fade);
		Destroy(particle);
		Destroy(horses);
		Destroy(_camera);
		Destroy(tweenX);
		Destroy(tweenZ);
		Destroy(bloom);
	}
	
	private void playNormal()
	{
		// The camera stays on the first horse. The phase's horse is placed at its moves row and
		// tweened in x and z onto the first horse (length 30, OUT_QUADRIC). Example: at phase 3
		// the horse starts at (6, 0, -5) and the camera cuts to (14, 40, 50) with zoom 17.
		_camera.target						= horses.horses[0].transform;
		horses.horses[phase].transform.position = 
			new Vector3(moves[phase,0], 0f, moves[phase,1]);
		
		tweenX.tween(30, horses.horses[phase].transform.position.x, horses.horses[0].transform.position.x, 
					 (int)GachaTween.Type.OUT_QUADRIC);
		tweenZ.tween(30, horses.horses[phase].transform.position.z, horses.horses[0].transform.position.z, 
					 (int)GachaTween.Type.OUT_QUADRIC);
		
		// Removes the previous phase's dummy; the lower bound of 1 keeps the target horse at index
		// 0.
		if (phase - 1 >= 1 && horses.horses[phase - 1] != null) {
			Destroy(horses.horses[phase - 1]);
		}

		if (camPosData["p" + phase + "x"] != null) {
			_camera.transform.position			= 
				new Vector3((float)camPosData["p" + phase + "x"], 
							(float)camPosData["p" + phase + "y"], 
							(float)camPosData["p" + phase + "z"]);
			_camera.zoom 						= (float)camPosData["p" + phase + "zoom"];
		}
	}
	
	//Plan B
	private void playExceptional()
	{
		// Plan B: the camera follows the incoming horse, which starts at (0, 0, -8) at scale 0.98
		// and moves with Type NONE over length 100. The camera takes one fixed pose whenever a
		// preset exists for the phase.
		_camera.target							= horses.horses[phase].transform;
	
		horses.horses[phase].transform.position = new Vector3(0f,0f,-8f);
		horses.horses[phase].transform.localScale = new Vector3(0.98f,0.98f,0.98f);
		
		tweenX.tween(100, horses.horses[phase].transform.position.x, horses.horses[0].transform.position.x, (int)GachaTween.Type.NONE);
		tweenZ.tween(100, horses.horses[phase].transform.position.z, horses.horses[0].transform.position.z, (int)GachaTween.Type.NONE);
		
		if (phase - 1 >= 1 && horses.horses[phase - 1] != null) {
			Destroy(horses.horses[phase - 1]);
		}
		
		if (camPosData["p" + phase + "x"] != null) {
			_camera.transform.position				=
				new Vector3(	4.8f,	5.3f,	8.9f	);
			
			_camera.zoom 							= 35f;
		}
	}

	private void playFadeFlash()
	{
		// Restarts the fade from currentFade 1 with baseColour 1 over duration 1 to give the
		// contact flash.
		fade.currentFade						= 1f;
		fade.baseColour 						= 1;
		fade.duration 							= 1.0f;
		fade.direction 							= 0;
		fade.play();
	}
	
	private void playFadeOut()
	{
		// Runs the fade with direction 1 over duration 3, and endScene follows through
		// FADE_END_EVENT when it finishes.
		fade.baseColour 						= 1;
		fade.duration 							= 3.0f;
		fade.direction 							= 1;
		fade.play();
		fade.FADE_END_EVENT						+= endScene;
	}

	private void updateGlowChild()
	{
		// Any FlashingHorse is removed first, so only the top rank keeps flashing, and the glow
		// moves to the current phase's horse.
		Destroy(horses.horseGlow.GetComponent<FlashingHorse>());
		horses.glowChildIndex = phase;
		
		if (Application.loadedLevelName == "SceneMain") {
			// The colour comes from the first horse's horse_rank. For example, rank 35 is above 31
			// and at most 42, so the glow is red; ranks above 52 keep the previous colour.
			int rank					= GachaJSON.getByJsonToInteger(statusJson[0], "horse_rank");
			
			if (rank <= 11) {
				Debug.Log("White ora : "+rank);
				horses.glowChildColour = new Color(0.3f, 0f, 1f);
			} else if (rank <= 21) {
				Debug.Log("Blue ora : "+rank);
				horses.glowChildColour = Color.blue;
			} else if (rank <= 31) {
				Debug.Log("Green ora : "+rank);
				horses.glowChildColour = Color.green;
			} else if (rank <= 42) {
				Debug.Log("Red ora : "+rank);
				horses.glowChildColour = Color.red;
			} else if (rank <= 51) {
				Debug.Log("Gold ora : "+rank);
				horses.glowChildColour = Color.yellow;
			} else if (rank <= 52) {
				Debug.Log("Rainbow ora : "+rank);
				horses.horseGlow.AddComponent<FlashingHorse>();
			}
		} else {
			Color[] colours			= { Color.red, Color.green, Color.blue, new Color(0.3f, 0f, 1f), Color.yellow, Color.magenta };
			int randomIndex 		= (int)Mathf.Floor(UnityEngine.Random.value * colours.Length);
			Color colour			= colours[randomIndex];
			
			horses.glowChildColour	= colour;
		}
	}
	
	private bool checkForEndScene()
	{
		// When phase reaches horseAmount, sceneEnded stops further Update work, the closing fade
		// starts, the last dummy is removed and the camera takes its final pose.
		if (phase == horseAmount) {
			sceneEnded						= true;
			playFadeOut();
			Destroy(horses.horses[horses.horses.Length - 1]);
			_camera.transform.position		= new Vector3(-4.3f, 0.8f, 5.2f);
			_camera.zoom 					= 20f;
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Reached from the end of the fade-out, a skip tap or the direct-mix flag. It pops back to the
	/// previous scene, calls toggleDisplay() in the web view and restores the BGM saved in Awake.
	/// </summary>
	private void endScene()
	{
		Debug.Log("End Scene");
		SceneManager.Instance.changeScenePopWithEnable(true, true);
		webView.getWebViewObject().EvaluateJS("toggleDisplay();");
		SoundManager.playBgm(previousBGM, 1.0f, false);
	}
}
