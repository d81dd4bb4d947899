/*
 * Plays one online race as a per-frame phase machine. Update switches on now_phase, and each phase
 * either waits on a flag or on scene loading, or starts work and moves on through changePhase,
 * which also clears phaseInitFlg. RaceAllManager builds the race objects once in INIT. Two
 * coroutines then load asset bundles, sharing AssetBundleManager.useFlag as a lock, and report
 * back by setting the phase or clearing boardLodingFlag. After the finish comes the result board,
 * or for overseas races a direct jump, then a winning run if the player's horse won, and END hands
 * over to the result phase.
 */
using UnityEngine;
using System.Collections;

public class LayerOnlineRaceSceneRace : LayerOnlineRaceSceneBase
{
    public enum PHASE : int
    {
        INIT = 0,		// 初期化
        MAP_LODING,		// マップロード
        STARTEFFECT,	// カメラ演出
        PLACE_TEX_LODING,
        MAIN,			// 本体
        BOARD_LOADING,
        BOARD,			// リザルト画面表示
        BOARD_AVOID,	// リザルト画面回避
        WINNERSSCRCLE,	// ウイニングラン
        END,
    }

    public RaceAllManager raceAllManager;
    private PHASE now_phase;
    /// <summary>
    /// Set true just before the race objects are built; MAP_LODING waits until it reads false
    /// again, and no code here sets it false.
    /// </summary>
    public volatile bool mapLodingFlag = false;
    /// <summary>
    /// Raised in MAIN before loadResultBoard starts and cleared by that coroutine once the board
    /// prefab exists; BOARD_LOADING polls it.
    /// </summary>
    public volatile bool boardLodingFlag = false;
    public GameObject boardObj;
    /// <summary>
    /// When true, STARTEFFECT plays the race from the start and never calls raceSkipHandler.
    /// </summary>
    bool initioLookFlg = false;

    private bool isOversea = false;

	#region フェードイン
	/// <summary>
	/// Frame countdown set to 10 in Start and decremented once per MAIN frame; the loading overlay
	/// ends when it reaches 1, which is on the ninth MAIN frame.
	/// </summary>
	int feadInTime;
	#endregion

    public LayerOnlineRaceSceneRace()
    {
    }

    public void setInitioLookFlg(bool flg)
    {
        initioLookFlg = flg;
    }

    public bool getInitioLookFlg()
    {
        return initioLookFlg;
    }

    void Start()
    {
        // ２Ｄサウンドを止める
        SoundManager.stopEnv(SoundManager.ENV.BUZZ);
        SoundManager.stopBgm(1.0f);

        // INIT waits until no layer is still loading before it reads any race data.
        changePhase(PHASE.INIT);
        UtilityFunction.setSleepDefault();

		feadInTime = 10;
		// The black layer hides the screen while the map and place texture load; STARTEFFECT
		// deletes it.
		layerOnlineRaceMain.createLayerBlack();
	}

    void Update()
    {
        switch (now_phase)
        {
            case PHASE.INIT:
                if (!SceneManager.Instance.hasLayerNowLoading())
                {
                    OneRaceData raceData = layerOnlineRaceMain.getOneRaceData();
                    // Seeded from the race's own seed before createRaceObj, so random draws made
                    // while building and running the race repeat for the same seed.
                    MyRand.getInstance().setSeed(layerOnlineRaceMain.getOneRaceData().raceData.randSeed);

                    raceAllManager = GetComponent<RaceAllManager>();
                    GameObject UPAnchorObj = transform.FindChild("Anchor(Up)").gameObject; ;
                    GameObject UNDERAnchorObj = transform.FindChild("Anchor(Bottom)").gameObject;
                    // Raised before createRaceObj, so MAP_LODING cannot pass until the map load
                    // reports done.
                    mapLodingFlag = true;
                    raceAllManager.createRaceObj(layerOnlineRaceMain.getOneRaceData(), UPAnchorObj, UNDERAnchorObj, this.gameObject, false);
                    // The prior-calculation table from the built race is merged into the horse
                    // data before initHorseData, and before any phase reads rankings or times.
                    Hashtable resultListArray = raceAllManager.getPriorCalculationArray();
                    layerOnlineRaceMain.getOneRaceData().addResultDataToOneRaceHorseData(resultListArray);
                    raceAllManager.initHorseData(raceData);

                    // 天気用Seの再生
                    raceAllManager.rainSeStart(raceData.raceData.weather);
                    changePhase(PHASE.MAP_LODING);
                }
                break;

            case PHASE.MAP_LODING:
                if ((!mapLodingFlag) && (!SceneManager.Instance.hasLayerNowLoading()))
                {
                    // Kept for MAIN, which skips the result board for overseas races, and for
                    // winningRunStart.
                    isOversea = RaceAllManager.isOverseaRace(layerOnlineRaceMain.getOneRaceData().raceData.race_id);

                    changePhase(PHASE.PLACE_TEX_LODING);
                }
                break;

            case PHASE.PLACE_TEX_LODING:
                // Runs once per entry into this phase; the coroutine or the else branch changes
                // the phase, and that resets phaseInitFlg.
                if (!phaseInitFlg) {
                    int place = -1;
                    OneRaceData raceData = layerOnlineRaceMain.getOneRaceData();
                    // Finds the player's horse. Ranking is zero-based, so the bundle uses place +
                    // 1: ranking 0 loads racePlace1 and its racePlace1Atlas texture.
                    for (int i = 0; i < RaceUtility.HORSE_AMOUNT; ++i)
                    {
                        OneRaceHorseData horseData = (OneRaceHorseData)raceData.horseDataList[i];
                        if ((horseData != null) && (horseData.mine_flg))
                        {
                            place = horseData.ranking;
                            break;
                        }
                    }
                    if (place != -1)
                    {
                        StartCoroutine("loadPlaceAsset", place + 1);
                    }
                    else
                    {
                        // There is no player's horse in the list, so no place texture is loaded.
                        changePhase(PHASE.STARTEFFECT);
                    }

                    phaseInitFlg = true;
                }
                break;

            case PHASE.STARTEFFECT:
                {
                    OneRaceData raceData = layerOnlineRaceMain.getOneRaceData();
                    OneRaceHorseData winHorseData = raceData.getWinenrHorse();
                    // The winner's time is floored to whole seconds, so 95.7 becomes 95. If
                    // skip_time is 95 or more, the race is not shown and the phase goes straight
                    // to END.
                    int skipTime = (int)(Mathf.Floor(winHorseData.time));
                    if (skipTime <= raceData.raceData.skip_time)
                    {
                        changePhase(PHASE.END);
                        return;
                    }
					layerOnlineRaceMain.deleteLayerBlack();
                    int intoTime = (int)(Mathf.Floor(winHorseData.time));
                    raceAllManager.raceStart();
                    // By this point intoTime equals skipTime and is above skip_time.
                    // raceSkipHandler therefore runs whenever skip_time is at least 10 and the
                    // initio flag is off: skip_time 30 with a winner time of 95.7 jumps ahead.
                    if ((10 > raceData.raceData.skip_time) || getInitioLookFlg())
                    {
                        raceAllManager.raceStart();
                    }
                    else
                    {
                        if (raceData.raceData.skip_time < intoTime)
                        {
                            raceAllManager.raceSkipHandler();
                        }
                    }
                    changePhase(PHASE.MAIN);
                }
                break;

            case PHASE.MAIN:
				if(0<feadInTime){
					feadInTime--;
					if(feadInTime==1){
						SceneManager.Instance.nowLoadingEnd();
					}
				}
                // The race counts as over once RaceAllManager reports the finish and its
                // commentary check returns false; until then raceUpdate advances the race each
                // frame.
                if ((raceAllManager.getRaceEndFlg()) && (!raceAllManager.checkFinishCommentary()))
                {
                    // Overseas races skip loading and showing the result board.
                    if (isOversea)
                    {
                        raceAllManager.cleanupRaceGUI();
                        changePhase(PHASE.BOARD_AVOID);
                        break;
                    }

                    // The flag goes up before the coroutine starts, so BOARD_LOADING can't read a
                    // stale false.
                    boardLodingFlag = true;
                    StartCoroutine("loadResultBoard");
					layerOnlineRaceMain.createLayerBlack();
					changePhase(PHASE.BOARD_LOADING);
                }
                else
                {
                    raceAllManager.raceUpdate();
                }
                break;

            case PHASE.BOARD_LOADING:
                if (!boardLodingFlag)
                {
                    // Shows the board held in boardObj, then removes race GUI and buttons and
                    // lifts the black layer raised in MAIN.
                    showBoard();
				    raceAllManager.deleteButton();
					layerOnlineRaceMain.deleteLayerBlack();
					changePhase(PHASE.BOARD);
                }
                break;

            case PHASE.BOARD:
                {
                    // While the board is up, the camera is detached from any follow target and
                    // reset every frame, until the board sets destroyFlag.
                    GameObject obj = GameObject.FindGameObjectWithTag("Camera(3D)");
                    if (obj != null) {
                        obj.transform.parent = (Transform)null;
                        SuperCamera superCamera = obj.GetComponent<SuperCamera>();
                        if (superCamera != null) {
                            superCamera.targetObject = null;
                            superCamera.stillCamera();
                        }

                        obj.transform.position = new Vector3(0f, 0f, 0f);
                        obj.transform.localRotation = new Quaternion(30f, 180f, 180f, 0f);
                    }

                    // Once rrbc sets destroyFlag, its object is destroyed and the reference
                    // dropped. The player's first place then decides between a winning run and
                    // END.
                    if((raceAllManager.rrbc != null) && (raceAllManager.rrbc.destroyFlag)){
                        if(raceAllManager.rrbc.gameObject != null){
                            Destroy(raceAllManager.rrbc.gameObject);
						}
						if(raceAllManager.rrbc != null){
							raceAllManager.rrbc = null;
						}

                        // A winning run starts only when the horse ranked 0 is the player's. The
                        // END test comes after the match test, so the last index is still checked
                        // first. isG1 uses ranks 8 and 11, the same ranks that pick the G1 jingle.
                        for (int i = 0; i < RaceUtility.HORSE_AMOUNT; ++i) {
                            OneRaceData data = layerOnlineRaceMain.getOneRaceData();
                            OneRaceHorseData horseData = (OneRaceHorseData)data.horseDataList[i];
                            if ((horseData.ranking == 0) && (horseData.mine_flg)) {
                                raceAllManager.initFrame(data, horseData);
                                bool isG1 = (((layerOnlineRaceMain.getOneRaceData().raceData.rank == 8) || (layerOnlineRaceMain.getOneRaceData().raceData.rank == 11))? true : false);
                                raceAllManager.winningRunStart(isOversea, isG1);
                                changePhase(PHASE.WINNERSSCRCLE);
                                break;
                            }
                            if (i >= RaceUtility.HORSE_AMOUNT - 1) {
                                changePhase(PHASE.END);
                                break;
                            }
                        }
                    }
                }
                break;

            // Runs for a single frame, because the loop below always leaves this phase for
            // WINNERSSCRCLE or END.
            case PHASE.BOARD_AVOID:
                {
				    raceAllManager.deleteButton();
					layerOnlineRaceMain.deleteLayerBlack();
                    GameObject obj = GameObject.FindGameObjectWithTag("Camera(3D)");
                    if (obj != null) {
                        obj.transform.parent = (Transform)null;
                        SuperCamera superCamera = obj.GetComponent<SuperCamera>();
                        if (superCamera != null) {
                            superCamera.targetObject = null;
                            superCamera.stillCamera();
                        }

                        obj.transform.position = new Vector3(0f, 0f, 0f);
                        obj.transform.localRotation = new Quaternion(30f, 180f, 180f, 0f);
                    }

                    for (int i = 0; i < RaceUtility.HORSE_AMOUNT; ++i) {
                        OneRaceData data = layerOnlineRaceMain.getOneRaceData();
                        OneRaceHorseData horseData = (OneRaceHorseData)data.horseDataList[i];
                        if ((horseData.ranking == 0) && (horseData.mine_flg)) {
                            raceAllManager.initFrame(data, horseData);
                            bool isG1 = (((layerOnlineRaceMain.getOneRaceData().raceData.rank == 8) || (layerOnlineRaceMain.getOneRaceData().raceData.rank == 11))? true : false);
                            raceAllManager.winningRunStart(isOversea, isG1);
                            changePhase(PHASE.WINNERSSCRCLE);
                            break;
                        }
                        if (i >= RaceUtility.HORSE_AMOUNT - 1) {
                            changePhase(PHASE.END);
                            break;
                        }
                    }
                }
                break;

            case PHASE.WINNERSSCRCLE:
                // Waits for the winner's circle to report its next push. Destroying its parent
                // removes the whole winner's circle hierarchy.
                if(raceAllManager.winnersCircle.pushNextFlag){
                    if(raceAllManager.winnersCircle.gameObject != null){
                        Destroy(raceAllManager.winnersCircle.transform.parent.gameObject);
					}
					if(raceAllManager.winnersCircle != null){
						raceAllManager.winnersCircle = null;
					}
                    changePhase(PHASE.END);
				}
                break;

            case PHASE.END:
                // Stored so the same race is known as already watched before switching to the
                // result phase, which takes this layer's place (as the offline race's does).
                layerOnlineRaceMain.setLastWatchFinishRaceOpenId(layerOnlineRaceMain.getOneRaceData().raceData.open_id);
                layerOnlineRaceMain.changePhaseResult(true);
                break;
        }
    }

    void OnDestroy()
    {
        // Undoes Start's sleep setting, tears down the race manager, buttons, menu anchor and
        // opening camera component, and ends the black layer and loading overlay, whatever phase
        // the layer was destroyed in.
        UtilityFunction.setSleepNever();
        if (raceAllManager)
        {
            raceAllManager.deleteButton();
			raceAllManager.cleanupMenuAnchor();
            raceAllManager.cleanup();
            Destroy(raceAllManager);
			raceAllManager = null;
        }
        
        GameObject camera = GameObject.Find("Camera(3D)");
        if((camera != null)&&(camera.GetComponent<RaceOpeningCamera>())){
            Destroy(camera.GetComponent<RaceOpeningCamera>());
		}
		layerOnlineRaceMain.deleteLayerBlack();
		SceneManager.Instance.nowLoadingEnd();
    }

    void changePhase(PHASE phase)
    {
        // Clearing phaseInitFlg lets the next phase run its one-time setup, as PLACE_TEX_LODING
        // does.
        phaseInitFlg = false;
        now_phase = phase;
    }

    public void end()
    {
        // Lets other code jump straight to END, which hands over to the result phase on the next
        // Update.
        changePhase(PHASE.END);
    }

    public void playerWinnersCircleJingle(){
        // Plays a jingle only when the player's horse is ranked 0. Race rank 8 or 11 picks the G1
        // jingle, 6, 7, 9 or 10 the special one, and any other rank the general one.
        bool result = false;
        for (int i = 0; i < RaceUtility.HORSE_AMOUNT; ++i)
        {
            OneRaceData data = layerOnlineRaceMain.getOneRaceData();
            OneRaceHorseData horseData = (OneRaceHorseData)data.horseDataList[i];
            if ((horseData.ranking == 0) && (horseData.mine_flg))
            {
                result = true;
                break;
            }
        }
        if (result) {
            SoundManager.JINGLE assetKey;
            switch (layerOnlineRaceMain.getOneRaceData().raceData.rank) {
            default:
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
                assetKey = SoundManager.JINGLE.VICTORY_GENERAL;
                break;
            case 6:
            case 7:
                assetKey = SoundManager.JINGLE.VICTORY_SPECIAL;
                break;
            case 8: // G1
                assetKey = SoundManager.JINGLE.VICTORY_G1;
                break;
            case 9:
            case 10:
                assetKey = SoundManager.JINGLE.VICTORY_SPECIAL;
                break;
            case 11: // G1
                assetKey = SoundManager.JINGLE.VICTORY_G1;
                break;
            }
            SoundManager.playJingle(assetKey);
        }
    }

	IEnumerator loadPlaceAsset(int place){
		// useFlag serialises bundle loads with loadResultBoard: the coroutine waits until the flag
		// is free, claims it, then steps the load iterator once per frame while loadFlag stays
		// set.
		while(AssetBundleManager.Instance.useFlag){
			yield return 0;
		}
		AssetBundleManager.Instance.useFlag = true;
		IEnumerator resouceIterator = AssetBundleManager.Instance.getLoadIterator("racePlace" + place);
		while(AssetBundleManager.Instance.loadFlag){
			resouceIterator.MoveNext();
			yield return 0;
		}

		AssetBundle asset = AssetBundleManager.Instance.getAssetBundle();
		if(asset != null){
			// Looks up this layer's own instance by its clone name to reach its RaceAllManager.
			GameObject raceAllManagerObj = GameObject.Find("layerOnlineRaceSceneRace(Clone)");
			if(raceAllManagerObj != null){
				RaceAllManager raceAllManagerCom = raceAllManagerObj.GetComponent<RaceAllManager>();
				if(raceAllManagerCom != null){
					Texture tex = asset.Load("racePlace"+place+"Atlas", typeof(Texture)) as Texture;
					raceAllManagerCom.placeTexture = tex;
				}
			}
			AssetBundleManager.Instance.release(asset);
		}
		// The lock is freed and STARTEFFECT entered even when no bundle came back, so a missing
		// texture doesn't hold up the race.
		AssetBundleManager.Instance.useFlag = false;
        changePhase(PHASE.STARTEFFECT);
	}

	IEnumerator loadResultBoard(){
		// Uses the same lock and stepping as loadPlaceAsset; clearing boardLodingFlag at the end
		// is what lets BOARD_LOADING continue.
		while(AssetBundleManager.Instance.useFlag){
			yield return 0;
		}
		AssetBundleManager.Instance.useFlag = true;
		IEnumerator resouceIterator = AssetBundleManager.Instance.getLoadIterator("raceResultBoard");
		while(AssetBundleManager.Instance.loadFlag){
			resouceIterator.MoveNext();
			yield return 0;
		}

		AssetBundle asset = AssetBundleManager.Instance.getAssetBundle();
		if(asset != null){
			boardObj = Instantiate(asset.Load("resultBoardAnchorCommon", typeof(GameObject))) as GameObject;
			AssetBundleManager.Instance.release(asset);
		}
		AssetBundleManager.Instance.useFlag = false;
        boardLodingFlag = false;
	}

    private void showBoard(){
        raceAllManager.displayResultBoard(layerOnlineRaceMain.getOneRaceData(), boardObj);
        raceAllManager.cleanupRaceGUI();
    }

	public void pushReturnButton(){
        // Result-board buttons leave through the main layer's phase changes.
        layerOnlineRaceMain.changePhaseTopScene();
	}

	public void pushEntryButton(){
        layerOnlineRaceMain.changePhaseEntrySelect();
	}
}
