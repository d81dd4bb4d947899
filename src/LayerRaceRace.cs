/*
 * Runs one race scene as a per-frame state machine: Update switches on now_phase, and each case
 * moves on by calling changePhase, which also clears the inherited phaseInitFlg so guarded
 * one-shot work runs once per phase. The flow waits a few frames and builds the race objects, then
 * waits for the map and sends the precomputed result to the server. Next it loads a place texture,
 * runs the race, shows or skips the result board, plays an optional winner's circle and tears down
 * in END. Both asset loads run as coroutines that take turns on AssetBundleManager through its
 * useFlag, and signal completion by clearing boardLodingFlag or calling changePhase. A black
 * overlay covers the loading stretches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LayerRaceRace : LayerRaceBase
{
    public enum PHASE
    {
        RACE_INIT,
        RACE_LODING,
        MAP_LODING,
        PRIOR_CALCULATION,
        PLACE_TEX_LODING,
        STARTEFFECT,
        MAIN,
        BOARD_LOADING,
        BOARD,
        BOARD_AVOID,
        WINNERSSCRCLE,
        END
    };

    public RaceAllManager raceAllManager;

    /// <summary>
    /// Frame delay for RACE_INIT, decremented once per Update: 3 becomes 2, 1, then 0 on the third
    /// frame, so RACE_LODING first runs on the fourth Update.
    /// </summary>
    private int count = 3;
    /// <summary>
    /// Set true here before a load starts and cleared when it finishes; volatile because the
    /// clearing side is polled from Update. No line in this class clears mapLodingFlag, while
    /// boardLodingFlag is cleared by loadResultBoard.
    /// </summary>
    public volatile bool mapLodingFlag;
    public volatile bool boardLodingFlag;
    /// <summary>
    /// Starts as RACE_INIT, the enum's zero value, and Start sets it explicitly.
    /// </summary>
    PHASE now_phase;

    GameObject layerBlack;

    public Texture placeTexture;

    public GameObject boardObj;

    private bool isOversea;

    /// <summary>
    /// The overlay and the loading indicator started here stay up until MAP_LODING sees the map
    /// finished.
    /// </summary>
    void Start()
    {
        SoundManager.stopEnv(SoundManager.ENV.BUZZ);

        createLayerBlack();
        SceneManager.Instance.nowLoadingStart();

        changePhase(PHASE.RACE_INIT);

        // スリープ無効
        UtilityFunction.setSleepDefault();
    }

    /// <summary>
    /// Repeats the END cleanup in case the object is destroyed mid-race; END nulls raceAllManager,
    /// so this block is skipped after a normal finish and the cleanup does not run twice. The
    /// opening camera component is removed from the camera object found by name.
    /// </summary>
    void OnDestroy()
    {
        if (raceAllManager != null)
        {
            raceAllManager.cleanupMenuAnchor();
            raceAllManager.cleanup();
            UnityEngine.Object.Destroy(raceAllManager);
            raceAllManager = null;
        }

        GameObject obj = GameObject.Find("Camera(3D)");
        if (obj != null)
        {
            if (obj.GetComponent<RaceOpeningCamera>())
            {
                UnityEngine.Object.Destroy(obj.GetComponent<RaceOpeningCamera>());
            }
        }

        // スリープ有効
        UtilityFunction.setSleepNever();
    }

    void Update()
    {
        switch (now_phase)
        {
            case PHASE.RACE_INIT:
                // Counts down from 3, so the scene gets three frames before the heavy race setup.
                count--;
                if (count <= 0)
                    changePhase(PHASE.RACE_LODING);
                break;
            //----------------------------------------------------------
            case PHASE.RACE_LODING:
                OneRaceData raceData = layerRaceMain.getOneRaceData();
                // Seeds the shared MyRand from the race data before any race objects or horse data
                // are created, so the random draws that follow come from that seed.
                MyRand.getInstance().setSeed(raceData.raceData.randSeed);

                raceAllManager = base.GetComponent<RaceAllManager>();

                // Decides at the end of MAIN whether the result board is shown or BOARD_AVOID
                // skips it.
                isOversea = RaceAllManager.isOverseaRace(raceData.raceData.race_id);

                // Both anchors are children of this object found by name and are handed to
                // createRaceObj along with this object.
                GameObject raceUpMenuAnchor = base.transform.FindChild("Anchor(Up)").gameObject;
                GameObject raceBottomMenuAnchor = base.transform.FindChild("Anchor(Bottom)").gameObject;
                // Set before createRaceObj, so a clear that happens during that call is not
                // overwritten; setting it afterwards would leave MAP_LODING waiting forever.
                mapLodingFlag = true;
                raceAllManager.createRaceObj(raceData, raceUpMenuAnchor, raceBottomMenuAnchor, this.gameObject, false);
                raceAllManager.initHorseData(raceData); //レース馬準備
                raceAllManager.rainSeStart(raceData.raceData.weather);
                changePhase(PHASE.MAP_LODING);
                break;
            //----------------------------------------------------------
            case PHASE.MAP_LODING:
                // Polls each frame until the map load clears mapLodingFlag; then the overlay and
                // the loading indicator go away.
                if (mapLodingFlag == false)
                {
                    deleteLayerBlack();
                    SceneManager.Instance.nowLoadingEnd();

                    // The precomputed results are copied into each horse's ranking, times and
                    // comment fields before the race is shown, so later phases can read finishing
                    // order up front.
                    Hashtable dateDiary = raceAllManager.getPriorCalculationArray(); // 事前計算用情報取得
                    layerRaceMain.getOneRaceData().addResultDataToOneRaceHorseData(dateDiary);
                    changePhase(PHASE.PRIOR_CALCULATION);
                }
                break;

                //----------------------------------------------------------

            case PHASE.PRIOR_CALCULATION:
                // Sends the result once; the phase then idles until raceResultSendCallBack moves
                // it to PLACE_TEX_LODING. getResultData also stores the revealed parameter code on
                // the player's horse.
                if (phaseInitFlg == false)
                {
                    HttpConnectionScriptRaceResultSend connectionScript = new HttpConnectionScriptRaceResultSend();
                    connectionScript.initSendData(layerRaceMain.getOneRaceData().raceData.open_id, layerRaceMain.getOneRaceData().getResultData());
                    HttpConnection.CallBack callback = new HttpConnection.CallBack(raceResultSendCallBack);
                    LayerConnection.ConnectionStart(connectionScript, callback);

                    phaseInitFlg = true;
                }
                break;

            //----------------------------------------------------------

            case PHASE.PLACE_TEX_LODING:
                if (phaseInitFlg == false)
                {
                    // リザルト通信が帰ってきた勝負服用のフレームを用意

                    int playerPlace = -1;

                    OneRaceData oneRaceData = layerRaceMain.getOneRaceData();

                    for (int i = 0; i < RaceUtility.HORSE_AMOUNT; i++)
                    {
                        OneRaceHorseData thisHorseData = (OneRaceHorseData)oneRaceData.horseDataList[i];

                        if (thisHorseData != null)
                        {
                            if (thisHorseData.mine_flg)
                            {
                                playerPlace = thisHorseData.ranking;
                                break;
                            }
                        }
                    }

                    // With no player horse there is no place texture to load, so the flow goes
                    // straight to STARTEFFECT. Otherwise the coroutine gets the 1-based place,
                    // e.g. ranking 0 loads "racePlace1", and the coroutine itself calls
                    // changePhase(STARTEFFECT) when done.
                    if (playerPlace == -1)
                    {
                        changePhase(PHASE.STARTEFFECT);
                    }
                    else
                    {
                        StartCoroutine("loadPlaceAsset", playerPlace + 1);
                    }

                    phaseInitFlg = true;
                }
                break;

            //----------------------------------------------------------

            case PHASE.STARTEFFECT:
                // Passes straight through, so MAIN starts on the next frame.
                changePhase(PHASE.MAIN);
                break;

            //----------------------------------------------------------
            case PHASE.MAIN:

                // While the race runs, raceUpdate advances it once per frame. When it ends, an
                // oversea race drops the race GUI and skips the board; any other race starts the
                // board load under the overlay.
                if (raceAllManager.getRaceEndFlg())
                {
                    if (isOversea)
                    {
                        raceAllManager.cleanupRaceGUI();
                        changePhase(PHASE.BOARD_AVOID);
                    }
                    else
                    {
                        // Set before StartCoroutine because the coroutine clears it at its end and
                        // can run to completion inside StartCoroutine when nothing has to wait;
                        // setting it afterwards would lose that clear.
                        boardLodingFlag = true;
                        StartCoroutine("loadResultBoard");

                        createLayerBlack();

                        changePhase(PHASE.BOARD_LOADING);
                    }
                }
                else
                {
                    raceAllManager.raceUpdate();
                }

                break;

            //----------------------------------------------------------

            case PHASE.BOARD_LOADING:

                // Waits for loadResultBoard; showBoard then builds the board from boardObj.
                if (boardLodingFlag == false)
                {
                    raceAllManager.deleteButton();
                    deleteLayerBlack();

                    showBoard();
                    changePhase(PHASE.BOARD);
                }
                break;

            //----------------------------------------------------------

            case PHASE.BOARD:

                // Runs every frame while the board is up: it detaches the 3D camera, stops
                // SuperCamera from following a target and pins the camera pose each time.
                GameObject mainCameraObject = (GameObject)GameObject.FindGameObjectWithTag("Camera(3D)");
                if (mainCameraObject != null)
                {
                    mainCameraObject.transform.parent = null;

                    SuperCamera superCamera = mainCameraObject.GetComponent<SuperCamera>();
                    if (superCamera != null)
                    {
                        superCamera.targetObject = null;
                        superCamera.stillCamera();
                    }

                    mainCameraObject.transform.position = new Vector3(0, 0, 0f);
                    mainCameraObject.transform.localRotation = new Quaternion(30f, 180f, 180f, 0);
                }

                //勝者フキダシがあった時の処理
                if (raceAllManager.rrbc != null)
                {
                    if (raceAllManager.rrbc.destroyFlag)
                    {
                        if (raceAllManager.rrbc.gameObject != null)
                        {
                            UnityEngine.Object.Destroy(raceAllManager.rrbc.gameObject);
                        }

                        if (raceAllManager.rrbc != null)
                        {
                            raceAllManager.rrbc = null;
                        }

                        // Once rrbc is destroyed, the horse list is scanned for the player's horse
                        // in first place. If found, it is framed and the winning run starts, with
                        // is1race true only for G1_NILSON or G1_PROGRESS races; otherwise END is
                        // set after the last horse is checked.
                        int id = 0;
                        OneRaceData ord;

                        for (id = 0; id < RaceUtility.HORSE_AMOUNT; id++)
                        {
                            ord = layerRaceMain.getOneRaceData();
                            OneRaceHorseData ordHorse = (OneRaceHorseData)ord.horseDataList[id];
                            if (ordHorse.ranking == 0 && ordHorse.mine_flg == true)
                            {
                                raceAllManager.initFrame(ord, ordHorse);

                                bool is1race = (layerRaceMain.getOneRaceData().raceData.rank == RaceUtility.G1_NILSON || layerRaceMain.getOneRaceData().raceData.rank == RaceUtility.G1_PROGRESS) ? true : false;

                                raceAllManager.winningRunStart(isOversea, is1race);
                                changePhase(PHASE.WINNERSSCRCLE);
                                RaceAllManager.showMeshFlag(true, ord.raceData.racetrack_id);
                                break;
                            }
                            else
                            {
                                // Reached only when no earlier horse matched, because a match
                                // breaks out of the loop first.
                                if (id >= RaceUtility.HORSE_AMOUNT - 1)
                                {
                                    changePhase(PHASE.END);
                                }
                            }
                        }
                    }
                }
                break;

            //----------------------------------------------------------

            case PHASE.BOARD_AVOID:
                // Used for oversea races in place of the board. It resets the camera like BOARD
                // but does not wait on rrbc, and the loop leaves this phase on the same frame,
                // going to WINNERSSCRCLE for a winning player horse or END after the last horse.
                raceAllManager.deleteButton();
                deleteLayerBlack();

                GameObject mainCameraObject_2 = (GameObject)GameObject.FindGameObjectWithTag("Camera(3D)");
                if (mainCameraObject_2 != null)
                {
                    mainCameraObject_2.transform.parent = null;

                    SuperCamera superCamera = mainCameraObject_2.GetComponent<SuperCamera>();
                    if (superCamera != null)
                    {
                        superCamera.targetObject = null;
                        superCamera.stillCamera();
                    }

                    mainCameraObject_2.transform.position = new Vector3(0, 0, 0f);
                    mainCameraObject_2.transform.localRotation = new Quaternion(30f, 180f, 180f, 0);
                }


                for (int id = 0; id < RaceUtility.HORSE_AMOUNT; id++)
                {
                    OneRaceData ord = layerRaceMain.getOneRaceData();
                    OneRaceHorseData ordHorse = (OneRaceHorseData)ord.horseDataList[id];
                    if (ordHorse.ranking == 0 && ordHorse.mine_flg == true)
                    {
                        raceAllManager.initFrame(ord, ordHorse);

                    bool is1race = (layerRaceMain.getOneRaceData().raceData.rank == RaceUtility.G1_NILSON || layerRaceMain.getOneRaceData().raceData.rank == RaceUtility.G1_PROGRESS) ? true : false;

                    raceAllManager.winningRunStart(isOversea, is1race);
                        changePhase(PHASE.WINNERSSCRCLE);
                        break;
                    }
                    else
                    {
                        if (id >= RaceUtility.HORSE_AMOUNT - 1)
                        {
                            changePhase(PHASE.END);
                        }
                    }
                }
                break;

            //----------------------------------------------------------
            case PHASE.WINNERSSCRCLE:
                // Waits for the winner's circle to set pushNextFlag, then destroys the circle's
                // parent object and drops the reference before ending.
                if (raceAllManager.winnersCircle.pushNextFlag == true)
                {
                    if (raceAllManager.winnersCircle.gameObject != null)
                    {
                        UnityEngine.Object.Destroy(raceAllManager.winnersCircle.transform.parent.gameObject);

                    }

                    if (raceAllManager.winnersCircle != null)
                    {
                        raceAllManager.winnersCircle = null;
                    }

                    changePhase(PHASE.END);
                }
                break;
            //----------------------------------------------------------


            case PHASE.END:
                // Clears raceAllManager after destroying it so OnDestroy does not repeat this
                // cleanup, then hands control to the main layer's result phase.
                raceAllManager.cleanupMenuAnchor();
                raceAllManager.cleanup();

                UnityEngine.Object.Destroy(raceAllManager);
                raceAllManager = null;

                layerRaceMain.changePhaseResultPhase(true);
                break;


        }
    }


    /// <summary>
    /// Clearing phaseInitFlg lets the new phase's guarded block run on its first frame.
    /// </summary>
    private void changePhase(PHASE phase)
    {
        phaseInitFlg = false;
        now_phase = phase;
    }

    /// <summary>
    /// Lets outside code jump straight to END teardown.
    /// </summary>
    public void end()
    {
        changePhase(PHASE.END);
    }

    /// <summary>
    /// Plays a jingle only when the player's horse finished first. G1_NILSON and G1_PROGRESS get
    /// the G1 jingle, OP, OP_ST, SPECIFIED_OTHERS and OVERSEA get the special one, and every other
    /// rank gets the general one.
    /// </summary>
    public void playerWinnersCircleJingle()
    {
        // 1着が表彰台に表示するプレイヤーか判定
        bool isPlayerWinner = false;

        for (int i = 0; i < RaceUtility.HORSE_AMOUNT; ++i)
        {
            OneRaceData ord = layerRaceMain.getOneRaceData();
            OneRaceHorseData ordHorse = (OneRaceHorseData)ord.horseDataList[i];

            if (ordHorse.ranking == 0 && ordHorse.mine_flg == true)
            {
                isPlayerWinner = true;
                break;
            }
        }

        // プレイヤーが1着ならジングル流す
        if (isPlayerWinner)
        {
            SoundManager.JINGLE jingle;

            // default shares the general branch, so an unlisted rank still assigns jingle.
            switch (layerRaceMain.getOneRaceData().raceData.rank)
            {
                case RaceUtility.OLD_YOUNG:
                case RaceUtility.STAKES:
                case RaceUtility.GENERAL:
                default:
                    jingle = SoundManager.JINGLE.VICTORY_GENERAL;
                    break;
                case RaceUtility.OP:
                    jingle = SoundManager.JINGLE.VICTORY_SPECIAL;
                    break;
                case RaceUtility.OP_ST:
                    jingle = SoundManager.JINGLE.VICTORY_SPECIAL;
                    break;
                case RaceUtility.G1_NILSON:
                    jingle = SoundManager.JINGLE.VICTORY_G1;
                    break;
                case RaceUtility.SPECIFIED_OTHERS:
                    jingle = SoundManager.JINGLE.VICTORY_SPECIAL;
                    break;
                case RaceUtility.OVERSEA:
                    jingle = SoundManager.JINGLE.VICTORY_SPECIAL;
                    break;

                case RaceUtility.G1_PROGRESS:
                    jingle = SoundManager.JINGLE.VICTORY_G1;
                    break;
            }

            SoundManager.playJingle(jingle);
        }
    }

    /// <summary>
    /// Copies classUp and statusOpen from the server response onto the main layer, where
    /// LayerRaceResult later puts them into the board JSON, then advances to PLACE_TEX_LODING.
    /// </summary>
    public void raceResultSendCallBack(HttpConnectionScriptBase script)
    {
        HttpConnectionScriptRaceResultSend connectionScript = (HttpConnectionScriptRaceResultSend)script;
        layerRaceMain.classUp = connectionScript.classUp;
        layerRaceMain.statusOpen = connectionScript.statusOpen;

        changePhase(PHASE.PLACE_TEX_LODING);
    }

    /// <summary>
    /// Loads bundle "racePlace&lt;place&gt;" and gives texture "racePlace&lt;place&gt;Atlas" to the
    /// RaceAllManager on the object named "layerRaceRace(Clone)"; for place 3 these are
    /// "racePlace3" and "racePlace3Atlas". A null bundle skips the texture, but STARTEFFECT is
    /// still set.
    /// </summary>
    private IEnumerator loadPlaceAsset(int place)
    {
        while (AssetBundleManager.Instance.useFlag)
        {
            yield return 0;
        }
        // Claimed with no yield after the wait ends, so the other loader coroutine cannot take the
        // manager in between; it is released before this coroutine moves on.
        AssetBundleManager.Instance.useFlag = true;


        IEnumerator e = AssetBundleManager.Instance.getLoadIterator("racePlace" + place);
        // The load iterator is stepped once per frame until the manager clears loadFlag.
        while (AssetBundleManager.Instance.loadFlag)
        {
            e.MoveNext();
            yield return 0;
        }

        AssetBundle asset = AssetBundleManager.Instance.getAssetBundle();
        if (asset != null)
        {
            GameObject obj = GameObject.Find("layerRaceRace(Clone)");
            if (obj != null)
            {
                RaceAllManager ram = obj.GetComponent<RaceAllManager>();
                if (ram != null)
                {                 
                    Texture tex = (Texture)asset.Load("racePlace" + place + "Atlas", typeof(Texture));
                    ram.placeTexture = tex;
                }
            }

            AssetBundleManager.Instance.release(asset);
        }

        AssetBundleManager.Instance.useFlag = false;
        changePhase(PHASE.STARTEFFECT);
    }

    /// <summary>
    /// Same claim-load-release pattern as loadPlaceAsset, instantiating "resultBoardAnchorCommon"
    /// into boardObj. boardLodingFlag is cleared whether or not the bundle loaded, so BOARD_LOADING
    /// always moves on.
    /// </summary>
    private IEnumerator loadResultBoard()
    {
        while (AssetBundleManager.Instance.useFlag)
        {
            yield return 0;
        }
        AssetBundleManager.Instance.useFlag = true;


        IEnumerator e = AssetBundleManager.Instance.getLoadIterator("raceResultBoard");
        while (AssetBundleManager.Instance.loadFlag)
        {
            e.MoveNext();
            yield return 0;
        }

        AssetBundle asset = AssetBundleManager.Instance.getAssetBundle();
        if (asset != null)
        {
            boardObj = UnityEngine.Object.Instantiate(asset.Load("resultBoardAnchorCommon", typeof(GameObject))) as GameObject;

            AssetBundleManager.Instance.release(asset);
        }

        AssetBundleManager.Instance.useFlag = false;

        boardLodingFlag = false;
    }

    private void showBoard()
    {
        raceAllManager.displayResultBoard(layerRaceMain.getOneRaceData(), boardObj);
        //先にボードが生成されなければならない。
        raceAllManager.cleanupRaceGUI();
    }

    /// <summary>
    /// Destroys the rrbc object and drops the reference only once its destroyFlag is set, like the
    /// matching block in BOARD.
    /// </summary>
    private void hideBoard()
    {
        if (raceAllManager.rrbc != null)
        {
            if (raceAllManager.rrbc.destroyFlag)
            {
                if (raceAllManager.rrbc.gameObject != null)
                {
                    UnityEngine.Object.Destroy(raceAllManager.rrbc.gameObject);
                }
                if (raceAllManager.rrbc != null)
                {
                    raceAllManager.rrbc = null;
                }
            }
        }
    }

    /// <summary>
    /// Creates the overlay only if none exists, so repeated calls keep one instance; the prefab is
    /// loaded from Resources and placed at local z -849.
    /// </summary>
    private void createLayerBlack()
    {
        if (layerBlack == null)
        {
            string path = "prefabs/layers/layerBlack";
            layerBlack = UnityEngine.Object.Instantiate(Resources.Load(path)) as GameObject;
            layerBlack.transform.localPosition = new Vector3(0f,0f,-849f);
        }
    }

    /// <summary>
    /// Safe to call twice: the reference is nulled after destruction, so later calls do nothing.
    /// </summary>
    private void deleteLayerBlack()
    {
        if (layerBlack != null)
        {
            UnityEngine.Object.DestroyObject(layerBlack);
            layerBlack = null;
        }
    }
}
