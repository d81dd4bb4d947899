/*
 * Drives one race scene through the numbered phases declared below. settingOneRaceData builds the
 * course, horses and gate, then fastBurn runs the whole race at once with models off and records
 * the fast-burn rank before anything visible starts. Update waits for that fast burn and for no
 * loading layer, swaps the opening camera for a RaceCamera, and starts the visible run once
 * commentary, if present, is ready. The skip button, an OnGUI button and taps on empty screen move
 * the race on through skip, a replay at 0.75 speed, the result board and the result page. Online
 * and offline scenes are told apart by trying both UI paths or by online_race_type 2 or 9.
 */
using UnityEngine;
using System.Collections;

public class RaceManager : RaceCourses
{	
	/// <summary>
	/// Threshold for setCameraFocus: with more than six horses the camera starts on horses[5], with
	/// fewer it starts on the last horse, and with exactly six no focus horse is chosen.
	/// </summary>
	private const int MINIMUM_GATE_FOCUS_REQUIREMENT = 6;

	/// <summary>
	/// Phase values are ordered, because skipButtonTouchHandler treats any phase at or above
	/// SKIPPED_PHASE as already skipped; a new phase must be numbered with that in mind.
	/// </summary>
	private const int 	OPENING_CAMER_PHASE = 0;
	private const int 	RACE_PHASE = 1;
	private const int 	SKIPPED_PHASE = 2;
	/// <summary>
	/// phase is a public field, and this class reacts to AFTER_GOAL_PHASE in skipScreenTouchHandler
	/// but never assigns it itself.
	/// </summary>
	public const int 	AFTER_GOAL_PHASE = 3;
	public const int 	REPLAY_PHASE = 4;
	private const int 	RESULT_BOARD_PHASE = 5;
	private const int 	WINNING_RUN_PHASE = 6;

	private RaceCamera 		_raceCamera					= null;

	private int 			_raceID;
	private int 			_randDate;
	private int 			_raceRank;
	private int 			_raceGrassCondition;
	private int 			_raceDirtCondition;
	
	/// <summary>
	/// Set only at the end of fastBurn; until then Update does not start the visible race and
	/// raceUpdateHandler does not copy the ranking.
	/// </summary>
	private bool 			_didFastBurn				= false;
	/// <summary>
	/// Set by _raceBeginHandler; while it is false, Update repeats the start sequence every frame
	/// once the fast burn is done.
	/// </summary>
	private bool 			_callOnceAtStart			= false;

	private bool 			_fastBurnFlg 				= false;
	private bool 			_raceEndFlg 				= false;
	
	private GameObject  	_raceCommentaryObj;
	
	private RaceCommentary 	_raceCommentary 			= null;
	/// <summary>
	/// Keeps startBeforeComment to a single call even though the start block in Update repeats each
	/// frame.
	/// </summary>
	private bool            _raceCommentaryBeforeFlag	= false;

	
	
	public int phase = 0;
	public bool debugSimulator 							= false;
	public GameObject debugResult;
	/// <summary>
	/// Copy of raceHorses.ranking, refreshed on each visible update step but never during the fast
	/// burn.
	/// </summary>
	public int[] ranking;
	public bool playSlowMotion = false;
	public bool playerInSlowMotion = false;

	public OneRaceData raceData;

	private GameObject raceGate							= null;
	private GameObject skipButton 						= null;
	/// <summary>
	/// Makes raceEndHandler act only on the first finish event; OnGUI clears it before skipping so
	/// a later finish is handled again.
	/// </summary>
	private bool raceDidFinish							= false;
	/// <summary>
	/// One-shot guard, so changeSkipButtonToFinish swaps the sprite and sets the phase a single
	/// time.
	/// </summary>
	private bool swappedSkipButton						= false;
	private bool fadedJingle							= false;
	/// <summary>
	/// Last visibility applied by displaySkipButton; it stays unchanged while no ButtonNext object
	/// can be found, so Update keeps retrying.
	/// </summary>
	private bool skipDisplayed							= false;
	
	/// <summary>
	/// Limits beginReplay to one replay; a second call goes straight to the result board.
	/// </summary>
	private bool replayDisplay							= false;

	RaceHorses _raceHorses 								= new RaceHorses();

	private string _raceName            				= "default";
	public int    debugPace										= -1;
	public int playerHorseNumber 						= -1;

	/// <summary>
	/// Factor passed to raceHorses.move on every step: 1 for the race, 0.75 once a replay starts.
	/// </summary>
	float timeMultiplier = 1.0f;
	
	/// <summary>
	/// Read from the global count when the object is built; Start writes it back after clamping.
	/// </summary>
	int horseAmount										= RaceUtility.HORSE_AMOUNT;
	
void Start()
	{
		Application.targetFrameRate = 30;		

		raceHorses.RACE_FINISHED_EVENT += raceEndHandler;
		
		// Counts from 2 to 12 are kept and anything else falls back to 2, so 8 stays 8 while 1 or
		// 14 become 2.
		if (horseAmount > 1 && horseAmount <= 12)
			RaceUtility.HORSE_AMOUNT = horseAmount;
		else
			RaceUtility.HORSE_AMOUNT = 2;

		// When no commentary clone exists, raceCommentary stays null and raceBeginHandler starts
		// the race without waiting for commentary.
		GameObject comment 		= GameObject.Find("raceCommentary(Clone)");
		if (comment != null)
		{
			raceCommentary 					= comment.GetComponent<RaceCommentary>();
			raceCommentary.temporaryRaceHorses 	= raceHorses;
		}

		phase = OPENING_CAMER_PHASE;
		GameObject.Find("Camera(3D)").AddComponent<RaceOpeningCamera>();
		// Hidden while the opening camera runs; Update shows it once the fast burn is done and
		// nothing is loading.
		displaySkipButton(false);
	}//Start
	
void Update()
	{
	
		// Slow-motion flags are mirrored only in the racing phase, so beginReplay later sees the
		// values from the visible run.
		if (phase == RACE_PHASE)
		{
			playSlowMotion = raceHorses.playSlowMotion;
			playerInSlowMotion = raceHorses.playerInSlowMotion;
		}
		
		// Hiding sets skipDisplayed to false, which lets the blocks below show the button again
		// after loading ends.
		if (SceneManager.Instance.hasLayerNowLoading())
			displaySkipButton(false);

		// This block repeats every frame until _raceBeginHandler sets callOnceAtStart; the phase
		// check, fadedJingle and raceCommentaryBeforeFlag stop each step from running twice.
		if (didFastBurn && !callOnceAtStart && !SceneManager.Instance.hasLayerNowLoading())
		{
			if (phase == OPENING_CAMER_PHASE)
			{
				GameObject camera 	= GameObject.Find("Camera(3D)");
				if (camera != null)
				{
					// The opening camera is removed and the RaceCamera added on the same object
					// before setCameraFocus, which only sets focus when raceCamera is non-null.
					Destroy(camera.GetComponent<RaceOpeningCamera>());
					raceCamera 		= camera.AddComponent<RaceCamera>();
					raceCamera.oversea = RaceAllManager.isOverseaRace( raceData.raceData.race_id );
					setCameraFocus();
				}	

				phase 				= RACE_PHASE;
			}
			if (phase == RACE_PHASE)
			{
				if (!skipDisplayed)
					displaySkipButton(true);

				if (!fadedJingle)
				{
					SoundManager.stopJingle(3.0f);
					fadedJingle = true;
				}
			}

			if (raceCommentary != null && !raceCommentaryBeforeFlag)
			{
				raceCommentaryBeforeFlag = true;
				raceCommentary.startBeforeComment();
			}

			// Without commentary this starts the race on the first pass; with commentary it keeps
			// failing until isCommentaryStartWait returns true.
			raceBeginHandler();
		}

		if (raceHorses.areRacing)
		{
			raceUpdateHandler();

			if (didFastBurn && !SceneManager.Instance.hasLayerNowLoading() && !skipDisplayed)
				displaySkipButton(true);
		}
		
		// Both checks run every frame, in every phase.
		changeSkipButtonToFinish();
		
		checkAllowFullScreenSkip();
		
	}//Update

void OnGUI()
	{
		// Extra SKIP button drawn in every scene except SceneMain; clearing raceDidFinish lets
		// raceEndHandler react to the next finish event.
		if (Application.loadedLevelName != "SceneMain" && GUI.Button(new Rect(10, 10, 65, 50), "SKIP")) {
			raceDidFinish = false;
			skipButtonTouchHandler();
		}
	}//OnGUI
	
public void settingOneRaceData(OneRaceData data)
	{
		raceData 		= data;
		// The global horse count is taken from the list length here, without the 2 to 12 clamp
		// that Start applies.
		RaceUtility.HORSE_AMOUNT = data.horseDataList.Count;
		horseAmount 	 = data.horseDataList.Count;

		courseLength 	= data.raceData.distance;

		// Track 3 at distance 1000 turns off horse collisions; track 12 always uses a course
		// length of 2394, whatever distance the data holds.
		if (data.raceData.racetrack_id == 3 && courseLength == 1000)
		{
			raceHorses.detectCollisions = false;
		}
		else if (data.raceData.racetrack_id == 12)
		{
			courseLength = 2394;
			Debug.Log("Long Champ course length => " + data.raceData.distance + " set to " + courseLength);
		}
		
		// The course is looked up with the possibly adjusted courseLength rather than the stored
		// distance, so track 12 always gets 2394.
		retrieveCourse(data.raceData.racetrack_id, data.raceData.ground, courseLength, data.raceData.inout, data.raceData.weather);
		raceHorses.setCourse(course, tailEntryIndex, courseEntryIndex, courseExtension, spreadDistance);

		raceHorses.setHorses(this.gameObject.transform, courseLength, initialDirection, inverse, data.raceData.ground);

		if( data.raceData.race_type == 1 ) data.getRacePace();

		// A debugPace other than -1 replaces the race pace before setSpeeds reads the data.
		if (debugPace != -1)
		{
			if (data.raceData.racePace < 0 || data.raceData.racePace > 4)
				data.raceData.racePace = 2;

			data.raceData.racePace = debugPace;
		}

		raceHorses.setSpeeds(data);

		//gets the player horse
		for (int i = 0; i < RaceUtility.HORSE_AMOUNT; i++) 
		{
			// If several horses carry mine_flg, the last one becomes playerRaceHorse; the
			// pointerType from the data is written afterwards and replaces the 1 set for the
			// player.
			if (((OneRaceHorseData)data.horseDataList[i]).mine_flg)
			{
				raceHorses.horses[i].isPlayer = true;
				raceHorses.horses[i].pointerType = 1;
				raceHorses.playerRaceHorse = raceHorses.horses[i];
			}
			raceHorses.horses[i].pointerType = ((OneRaceHorseData)data.horseDataList[i]).pointerType;
		}
		
		// The RaceGate component is added when the prefab lacks one, and the gate is placed using
		// horses[0].
		raceGate = (GameObject) Instantiate(Resources.Load("prefabs/race/raceSceneObjects/gate"));
		
		if (raceGate != null)
		{
			raceGate.name 						= "gate";
			RaceGate gate 						= raceGate.GetComponent<RaceGate>();
			if(gate == null) 
				gate 							= raceGate.AddComponent<RaceGate>();
			gate.setGate(data.raceData.racetrack_id, initialDirection, raceHorses.horses[0]);
		}   
		
		raceHorses.resetRace();
		
		// RaceSensorFast must be attached before fastBurn, because raceUpdateHandler fetches it
		// with GetComponent and calls update on every simulation step.
		this.gameObject.AddComponent<RaceSensorFast>();
		// The whole race is simulated synchronously inside this call, with skip_time handed on as
		// raceHorses.skipTime.
		fastBurn( data.raceData.skip_time, debugSimulator );

		Instantiate(Resources.Load("prefabs/race/raceSceneObjects/progressMeter"));
	}//settingOneRaceData

	public Hashtable getPriorCalculationDataArray() 
	{
       	// Each finishing index i gives an entry keyed by resultRanking[i], holding ranking i and
       	// the timing and comment values at index i; if resultRanking[0] is 4, ret[4] holds ranking
       	// 0, and a repeated key makes Hashtable.Add throw.
       	Hashtable ret = new Hashtable();
		
		for (int i = 0; i < RaceUtility.HORSE_AMOUNT; i++) 
		{
			Hashtable control = new Hashtable();
			control.Add("ranking", i);
			control.Add("time", raceHorses.finishTime[i]);
			control.Add("time3f", raceHorses.firstTime3F[i]);
			control.Add("time4f", raceHorses.firstTime4F[i]);
			control.Add("raceCommentNumber", raceHorses.raceCommentNumber[i]);
			control.Add("raceCommentGateTime", raceHorses.raceCommentGateTime[i]);
			ret.Add(raceHorses.resultRanking[i], control);
		}

		return ret;
	} //getPriorCalculationData

//Handle BeginHandler at race
	public void raceBeginHandler()
	{
		// Both branches start the race only after the fast burn, then open the gate if it still
		// exists; the commentary branch also waits for isCommentaryStartWait and for no loading
		// layer.
		if (raceCommentary == null)
		{
			if (didFastBurn)
			{
				_raceBeginHandler();
				
				if (raceGate != null) 
					raceGate.GetComponent<RaceGate>().openGate();
			}
		}
		else
		{
			if (didFastBurn && raceCommentary.isCommentaryStartWait() && !SceneManager.Instance.hasLayerNowLoading())
			{
				_raceBeginHandler();
				
				if (raceGate != null) 
					raceGate.GetComponent<RaceGate>().openGate();
			}
		}
	}//raceBeginHandler
	
	
	private void _raceBeginHandler()
	{
		raceHorses.resetRace();
		raceHorses.useModels = true;
		raceHorses.areRacing = true;
		
		if (raceCommentary != null)
			raceCommentary.startRaceComment();
					
		// Ends the start block in Update; beginSkip also reaches this through _raceBeginHandler,
		// even before the camera swap.
		callOnceAtStart = true;
		
		if (raceCamera != null) 
		{
			raceCamera.isActive = true;
		}		
	}//_raceBeginHandler
	
	
	private void setCameraFocus()
	{
		// With 10 horses the focus is horses[5], with 4 it is horses[3], and with 6 it stays null;
		// nothing is assigned when no RaceCamera exists yet.
		RaceHorse focus = null;
		if (RaceUtility.HORSE_AMOUNT > MINIMUM_GATE_FOCUS_REQUIREMENT){
			if (raceHorses.horses[6] != null){
				focus = raceHorses.horses[5];
			}
		} else if (RaceUtility.HORSE_AMOUNT < MINIMUM_GATE_FOCUS_REQUIREMENT){
			focus = raceHorses.horses[RaceUtility.HORSE_AMOUNT-1];
		}
		
		if (raceCamera != null)
		{
			raceHorses.leadingHorse 		= raceCamera.leadingHorse 		= focus;
			raceCamera.lookAtLeadingHorse();
		}
	}//setCameraFocus

	public void raceWinningRunHandler(bool isOversea, bool raceRank = false)
	{
		
		// The component is attached to the winning horse itself, and the raceRank flag is passed
		// on as isG1.
		RaceWinningRun winningRun 		= raceHorses.winningHorse.gameObject.AddComponent<RaceWinningRun>();
		winningRun.winningHorse 		= raceHorses.winningHorse;
		winningRun.startPosition 		= raceHorses.winningRunStartPosition;
		winningRun.isG1 				= raceRank;
		winningRun.overseas 			= isOversea;
		winningRun.beginWinningRun();

		Debug.Log("WinningRun - the winning horse was " + raceHorses.winningHorse.horseName);
	} //WinningRunHandler


	public void changeSkipButtonToFinish()
	{
		// Fires once, when the leading horse has passedLast100; the button path is the online one
		// for types 2 and 9. Setting SKIPPED_PHASE sends the next button press to the result page
		// instead of beginSkip.
		if (!swappedSkipButton && raceHorses.leadingHorse.passedLast100)
		{
			string name = string.Empty;
			if(raceData.raceData.online_race_type == 2 || raceData.raceData.online_race_type == 9){
				name = "/sceneOnlineRaceMain(Clone)/layerOnlineRaceSceneRace(Clone)/Anchor(Up)/raceInfo(Clone)/ButtonNext/Background";
			}else{
				name = "/sceneRaceMain(Clone)/layerRaceRace(Clone)/Anchor(Up)/raceInfo(Clone)/ButtonNext/Background";
			}	
			GameObject background = GameObject.Find (name);
			if(background != null)
			{
				UISlicedSprite sprite = background.GetComponent<UISlicedSprite>();
				if(sprite != null)
				{
					sprite.spriteName = "CommonButtonFinish";
				}
			}
			
			swappedSkipButton 	= true;
			phase 				= SKIPPED_PHASE;
		}
	}//changeSkipButtonToFinish

void raceUpdateHandler()
	{
		if (raceHorses.areRacing)
		{
			raceHorses.move(timeMultiplier);
			// The component lookup happens on every step, including each fast-burn iteration.
			this.gameObject.GetComponent<RaceSensorFast>().update();
				
			if (didFastBurn)
			{
				ranking								= raceHorses.ranking;
			}
		}
	}//raceUpadteHandler
	
// the user may touch the screen in any phase of the race
	
	public void skipButtonTouchHandler()
	{
		// From SKIPPED_PHASE on, a press jumps to the result page and removes the finish line;
		// earlier it starts the skip. The sound plays in either case.
		if (phase >= SKIPPED_PHASE)
		{
			jumpToResultPage();
			Destroy(GameObject.Find("finishLine"));
		}	
		else
			beginSkip();

		SoundManager.playSe(SoundManager.SE.BUTTON_SCROLL, 1.0f);
	}//skipButtonTouchHandler

	private void skipScreenTouchHandler()
	{
		// An empty-screen tap after the goal starts the replay, and a tap during the replay moves
		// on to the result board; every other phase ignores it.
		switch (phase)
		{
			case AFTER_GOAL_PHASE:
				beginReplay();
				raceCamera.didSkipAfterGoal = true;
				break;
				
			case REPLAY_PHASE:
				beginResultBoard();
				break;
			
			case WINNING_RUN_PHASE:
				break;
		}
	}//skipScreenTouchHandler
	
//called whenever the leading horse reaches the end
//either on fastburn or in the real world
	
	private void raceEndHandler()
	{
		if (!raceDidFinish)
		{
			// areRacing is kept true so raceUpdateHandler keeps moving the horses after the
			// finish; raceCamera has to be set when this runs.
			raceDidFinish						= true;
			raceHorses.areRacing				= true;
			
			raceCamera.raceEndedHandler();
		}
	}
	
private void beginSkip()
	{
		SoundManager.stopJingle(0.0f);

		if (raceGate != null)
			Destroy(raceGate);
		
		// The race is started even if commentary is not ready yet; changeSkipButtonToFinish then
		// swaps the button at once if the leading horse is already past its last 100.
		_raceBeginHandler();
		changeSkipButtonToFinish();
		
		if (raceCommentary != null)
			raceCommentary.skipRaceComment();
		
		raceHorses.useModels 								= true;
		raceHorses.areRacing 								= true;
		raceHorses.skip();
		
		// A skipTime of zero or less selects the skip camera.
		if (raceHorses.skipTime <= 0)
			raceCamera.activateSkipCamera();
		
		for (int i = 0; i < RaceUtility.HORSE_AMOUNT; i++)
			raceHorses.horses[i].horseAnimation.playAnimationNow("horseJockeyRun", MyRand.getInstance().rand(10) * 0.1f, WrapMode.Loop);
			
		phase = SKIPPED_PHASE;
	}//beginSkip

//Replay

	public void beginReplay()
	{
		// A replay is shown only when slow motion was flagged during the race and no replay has
		// been shown yet; otherwise this goes straight to the result board.
		if (playSlowMotion && !replayDisplay)
		{
			replayDisplay = true;
			
			Destroy(GameObject.Find("raceFinishLineEffect(Clone)"));

			timeMultiplier 									= 0.75f;
	
			raceHorses.useModels 							= true;
			raceHorses.areRacing 							= true;
			
			raceCamera.activateReplayCamera();
			raceHorses.replay();
	
			phase 											= REPLAY_PHASE;
			
			alterUIForReplay();
			
			for (int i = 0; i < RaceUtility.HORSE_AMOUNT; i++)
				raceHorses.horses[i].horseAnimation.allowSound = false;
			
			SoundManager.stopEnv(SoundManager.ENV.CHEER, 0.0f); 
			Debug.Log("STOP CHEER");
			
			SoundManager.stopEnv(SoundManager.ENV.RAIN, 0.0f);
			
			if(!playerInSlowMotion)
			{
				Debug.Log ("Add endReplay Coroutine");
				// The coroutine is started by its name string, so renaming endReplay breaks it
				// without a compile error. When the player's horse is in slow motion, no timer is
				// started and the replay waits for a tap.
				StartCoroutine("endReplay");
			}
				
		}
		else
			beginResultBoard();
	}//beginReplay
	
	public void beginResultBoard()
	{
		for (int i = 0; i < RaceUtility.HORSE_AMOUNT; i++)
		{
			raceHorses.horses[i].horseAnimation.allowSound = false;
			// Models are switched off and horse sounds muted before the UI is torn down.
			raceHorses.horses[i].useModel = false;
		}
		SoundManager.stopEnv(SoundManager.ENV.CHEER, 0.0f);
		Debug.Log("STOP CHEER");
		SoundManager.stopEnv(SoundManager.ENV.RAIN, 0.0f);
		raceEndFlg = true;
		if (raceCommentary != null)
			raceCommentary.forceCommentaryEnd();

		phase = RESULT_BOARD_PHASE; 
		
		destroyPersistentUIObjects();
		
		// Removes the icon that alterUIForReplay created under this name.
		Destroy(GameObject.Find("blinkingReplay"));
	}//resultBoardBeginHandler

	public void jumpToResultPage()
	{
		SoundManager.stopEnv(SoundManager.ENV.RAIN, 0.0f);
		
		// The offline layer is ended when it exists; for online types 2 and 9 the online layer is
		// ended as well, and both paths log the same message.
		GameObject raceMainObj		= GameObject.Find("layerRaceRace(Clone)");
		if (raceMainObj != null) 
		{
			LayerRaceRace layer		= raceMainObj.GetComponent<LayerRaceRace>();
			if (layer != null)
			{
				layer.end();
				layer.playerWinnersCircleJingle();
				Debug.Log ("player from RaceManager");
			}
		}	

		if (raceData.raceData.online_race_type == 2 || raceData.raceData.online_race_type == 9)
		{
			GameObject onlineRaceMainObj 		= GameObject.Find("layerOnlineRaceSceneRace(Clone)");
			if(onlineRaceMainObj != null)
			{
				LayerOnlineRaceSceneRace onlineLayer = onlineRaceMainObj.GetComponent<LayerOnlineRaceSceneRace>();
				if (onlineLayer != null)
				{
					onlineLayer.end();
					onlineLayer.playerWinnersCircleJingle();
					Debug.Log ("player from RaceManager");
				}
			}
		}
	}//jumpToResultPage


	private void checkAllowFullScreenSkip()
	{
		// A click on the GUI camera's ray that hits ButtonNext acts as the skip button, a hit on
		// any other collider does nothing, and a click that hits nothing counts as an empty-screen
		// tap.
		if (Input.GetMouseButtonDown(0))
		{
			Camera guiCamera	= GameObject.Find("Camera(GUI)").GetComponent<Camera>();
			if (guiCamera != null)
			{
				Ray positionRay 	= guiCamera.ScreenPointToRay(Input.mousePosition);
				
				Debug.DrawRay(positionRay.origin, positionRay.direction * 10, Color.yellow);
				
				RaycastHit hit		= new RaycastHit();
				if (Physics.Raycast(positionRay, out hit))
				{
					if (hit.collider.gameObject.name == "ButtonNext")
						skipButtonTouchHandler();
				}
				else
					skipScreenTouchHandler();
			}
		}		
	}//checkAllowFullScreenSkip

	private IEnumerator endReplay(){
		// Ends the replay ten seconds after beginReplay started this.
		yield return new WaitForSeconds(10.0f);
		Debug.Log("begin boards");
		beginResultBoard();
	}


	private void alterUIForReplay()
	{
		// Each UI lookup tries the offline scene path first and then the online one.
		GameObject raceController 	= GameObject.Find("/sceneRaceMain(Clone)/layerRaceRace(Clone)/Anchor(Up)/raceCaps");
		
		if(!raceController)
		{
			raceController = GameObject.Find("/sceneOnlineRaceMain(Clone)/layerOnlineRaceSceneRace" +
                "(Clone)/Anchor(Up)/raceCaps");
		}
	
		Destroy(raceController);
		
	
		destroyPersistentUIObjects();

		
		GameObject raceCommentaryObj 	= GameObject.Find("/sceneRaceMain(Clone)/layerRaceRace(Clone)/Anchor(Bottom)/raceCommentary(Clone)");
		
		if(!raceCommentaryObj)
		{
			raceCommentaryObj = GameObject.Find("/sceneOnlineRaceMain(Clone)/" +
                "layerOnlineRaceSceneRace(Clone)/Anchor(Bottom)/raceCommentary(Clone)");
		}
		
		if (raceCommentaryObj != null)
		{
			Transform backTransform 	= raceCommentaryObj.transform.FindChild("Sprite (back)");	
			if (backTransform != null)
			{
				// The commentary background is moved and scaled to fixed values before its
				// RaceCommentary component is removed.
				backTransform.transform.localPosition 	= new Vector3(0.0f, -430.0f, 0.0f);
				backTransform.transform.localScale 		= new Vector3(640.0f, 290.0f, 0.0f);
			}	
		
			Destroy(raceCommentaryObj.GetComponent<RaceCommentary>());

			Destroy(GameObject.Find("clipping"));

			GameObject replay 				= (GameObject) Instantiate(Resources.Load("prefabs/race/raceSceneObjects/goalReplayIcon"));
			
			GameObject bottomAnchorObj		= GameObject.Find("/sceneRaceMain(Clone)/layerRaceRace(Clone)/Anchor(Bottom)");
			
			if(!bottomAnchorObj)
			{
				bottomAnchorObj = GameObject.Find("/sceneOnlineRaceMain(Clone)/layerOnlineRaceSceneRace(Clone)/Anchor(Bottom)");
			}
			
			replay.transform.parent 		= bottomAnchorObj.transform;
			// This name is what beginResultBoard uses to find and destroy the icon.
			replay.name 					= "blinkingReplay";
			replay.transform.localScale 	= new Vector3(1.0f, 1.0f, 1.0f);
			replay.transform.localPosition 	= new Vector3(0.0f, -248.0f, 0.0f); 
		}
	}//alterUIForReplay

	/// <summary>
	/// Both the offline and the online paths are tried, so whichever scene is loaded loses its
	/// camera controls, progress meter and ButtonNext.
	/// </summary>
	private void destroyPersistentUIObjects() 
	{

		//offline objects
		GameObject cameraControl		= GameObject.Find("/sceneRaceMain(Clone)/layerRaceRace(Clone)/Anchor(Bottom)/cameraControls");
		GameObject progress				= GameObject.Find("/sceneRaceMain(Clone)/layerRaceRace(Clone)/Anchor(Up)/ProgressMeter");
		GameObject trackButton			= GameObject.Find("/sceneRaceMain(Clone)/layerRaceRace(Clone)/Anchor(Up)/raceInfo(Clone)/ButtonNext");

		if(cameraControl)
		{
			Destroy(cameraControl);
		}
		
		if(progress)
		{
			Destroy(progress);
		}
		
		if(trackButton)
		{
			Destroy(trackButton);
		}

		//online objects
		GameObject cameraControlOnline	= GameObject.Find("/sceneOnlineRaceMain(Clone)/layerOnlineRaceSceneRace(Clone)/Anchor(Bottom)/cameraControls");
		GameObject progressOnline		= GameObject.Find("/sceneOnlineRaceMain(Clone)/layerOnlineRaceSceneRace(Clone)/Anchor(Up)/ProgressMeter");
		GameObject trackButtonOnline	= GameObject.Find("/sceneOnlineRaceMain(Clone)/layerOnlineRaceSceneRace(Clone)/Anchor(Up)/raceInfo(Clone)/ButtonNext");
		
		if(cameraControlOnline)
		{
			Destroy(cameraControlOnline);
		}
		
		if(progressOnline)
		{
			Destroy(progressOnline);
		}
		
		if(trackButtonOnline)
		{
			Destroy(trackButtonOnline);
		}

	}//destroyPersistentUIObjects
	
	private void displaySkipButton(bool value)
	{
		// The reference is cached because GameObject.Find returns only active objects, so a hidden
		// button could not be found again to show it.
		if (skipButton == null)
			skipButton = GameObject.Find("ButtonNext");
		
		if (skipButton != null)
			skipButton.SetActive(skipDisplayed = value);
	}//displaySkipButton

	private void fastBurn(int skipTime, bool isDebugger = false)
	{
		// There is no yield and no step cap: the loop calls raceUpdateHandler until
		// raceHorses.areRacing turns false, all within one frame. The rank and the optional
		// debugger read the result before resetRace clears it.
		raceHorses.useModels 							= false;
		raceHorses.areRacing 							= true;
		
		raceHorses.skipTime 							= skipTime;

		while (raceHorses.areRacing)
		{
			raceUpdateHandler();
		}

		raceHorses.setHorseFastBurnRank();
		didFastBurn										= true;
		
		if (isDebugger)
			debugger();
		
		raceHorses.resetRace();
	}

	private void debugger()
	{
		// Reads raceHorses.ranking directly, because the public ranking is not filled during the
		// fast burn.
		if (debugResult != null)
		{
			RaceResult result = debugResult.GetComponent<RaceResult>();
			result.calcResult(raceHorses.horses, raceHorses.ranking);
		}
	}//debugger
//properties
	
	public bool raceEndFlg
	{
		get
		{
			return _raceEndFlg;
		}
		set
		{		
		  _raceEndFlg = value;
		}
	}	
	
	public RaceHorses raceHorses
	{
		get
		{
			return _raceHorses;
		}
		set
		{		
		  _raceHorses = value;
		}
	}	
	
	public RaceCamera raceCamera 
	{
		get
		{
			return _raceCamera;
		}
		set
		{
			_raceCamera = value;
		}
	}
	public int raceID 
	{
		get
		{
			return _raceID;
		}
		set
		{
			_raceID = value;
		}
	}	
	
	public string raceName 
	{
		get 
		{
			return _raceName;	
		}
		
		set 
		{
			_raceName = value;	
		}
	}
	
	public int randDate 
	{
		get
		{
			return _randDate;
		}
		set
		{
			_randDate = value;
		}
	}
	public int raceRank 
	{
		get
		{
			return _raceRank;
		}
		set
		{
			_raceRank = value;
		}
	}
	
	public int raceGrassCondition 
	{
		get
		{
			return _raceGrassCondition;
		}
		set
		{
			_raceGrassCondition = value;
		}
	}	
	
	public int raceDirtCondition 
	{
		get
		{
			return _raceDirtCondition;
		}
		set
		{
			_raceDirtCondition = value;
		}
	}
	
	public bool didFastBurn 
	{
		get
		{
			return _didFastBurn;
		}
		set
		{
			_didFastBurn = value;
		}
	}

	public bool callOnceAtStart 
	{
		get
		{
			return _callOnceAtStart;
		}
		set
		{
			_callOnceAtStart = value;
		}
    }
	
	public GameObject raceCommentaryObj
	{
		get
		{
			return _raceCommentaryObj;
		}
		set
		{
			_raceCommentaryObj = value;
		}
	}
	
	public RaceCommentary raceCommentary
	{
		get
		{
			return _raceCommentary;
		}
		set
		{
			_raceCommentary = value;
		}
	}
	
	public bool raceCommentaryBeforeFlag
	{
		get
		{
			return _raceCommentaryBeforeFlag;
		}
		set
		{
			_raceCommentaryBeforeFlag = value;
		}
	}

	public bool fastBurnFlg
	{
		get
		{
			return _fastBurnFlg;
		}
		set{
			_fastBurnFlg = value;
		}
	}

	public void cleanup()
	{
		// Clearing the reference makes raceBeginHandler skip openGate and beginSkip skip its
		// Destroy.
		Destroy(raceGate);
		raceGate = null;
	}

}//RaceManager
