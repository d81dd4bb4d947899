/*
 * Runs a scripted, step-numbered walkthrough across the farm, training and web-view screens,
 * driven by one integer, step, that Update reads every frame in a single large switch. Most steps
 * come in pairs. An action step builds a speech comment, a pointing cursor and a looping wave
 * effect, unlocks only the button the player must press, and then increments step. The empty step
 * after it waits until a callback increments step again: the comment closing, a server save
 * returning, a name being entered, a reward being received or the pickers reaching a set
 * combination. Other steps poll outside state instead, such as statusMode, modelChangeStep, the
 * web view's tutorialFlag, the calendar date or whether a dialog object still exists. At the
 * checkpoint steps the position is saved to the server, and each Update that reaches the end of
 * the switch copies step into DataManager.Instance.tutorialStep.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// All walkthrough state lives on this one component. Apart from the reset that clears resetFlag,
/// nothing in this class assigns statusMode, modelChangeStep, resetFlag, horseAge or horseSex, so
/// their values come from outside the class.
/// </summary>
public class Tutorial : MonoBehaviour {

    /// <summary>
    /// チュートリアルステップ
    /// </summary>
    public const int STEP_START = 0;         // 馬選択画面のインフォメーションを表示直後
    public const int STEP_BANNER_VIEW = 499; // 未使用
    /// <summary>
    /// The save at this step sends step + 1, so the server receives 101 rather than 100. Step 16
    /// jumps here directly.
    /// </summary>
    public const int STEP_TRAINING_RACE = 100; // 育成レースチュートリアルの開始ステップが規定値よりも多いので、チェックに使うリテラル値を変更
    /// <summary>
    /// Update's case for this stage uses the literal 126, not this constant, so changing the value
    /// here does not move that step.
    /// </summary>
    public const int STEP_QUEST_VIEW = 126;   // このステップになったら「仕事をしますか？」ダイアログを表示
    /// <summary>
    /// Reached from step 126 once webView.tutorialSuccess is true. Unlike STEP_TRAINING_RACE, it is
    /// saved as-is with initSendData(step).
    /// </summary>
    public const int STEP_RACE_AFTER = 200;  // 育成レース完了直後のステップ
    /// <summary>
    /// Reached from step 218, which also calls sendNextWeek(0) in the same frame. Like
    /// STEP_RACE_AFTER, it is saved as-is.
    /// </summary>
    public const int STEP_BREEDING = 300;    // 繁殖の入厩を終えた時点のステップ
    /// <summary>
    /// Step 327 saves this value and moves here. This step only waits for the save response, whose
    /// callback moves step to 329, where the first reward dialog opens.
    /// </summary>
    public const int STEP_PRESENT = 328;     // 報酬の受け取りをしていいステップ
    /// <summary>
    /// Reached from step 342. Unlike the other save steps, its save does not set touchGuard or call
    /// EnableAllButton(false).
    /// </summary>
    public const int STEP_ASSET_LOAD = 400;  // アセットの読み込みを始めるステップ
    /// <summary>
    /// Set both by step 404 and by tutorialSkip. Case 500 in Update never changes step, so it stays
    /// here, and checkTutorialReset reports false for it.
    /// </summary>
    public const int STEP_MAX = 500;        // チュートリアル内のプッシュボタンを完全に無効化するステップ 

    /// <summary>
    /// プレファブデータ
    /// </summary>
    public FarmEventIconManager questManager;
    /// <summary>
    /// Parent of the farm horse icons. EnableAllButton toggles every child whose name starts with
    /// LayerFarmStableStatus.HORSE_ICON, while steps 2 and 314 pick only the one suffixed "00".
    /// </summary>
    public GameObject horseIconPanel;
    /// <summary>
    /// Root under which most buttons and dialogs are found by path. Step 302 finds it again by name
    /// if it has become null; the other steps use it directly.
    /// </summary>
    public Transform farm;
    /// <summary>
    /// Not fixed. Step 106 points it at the training layer's Anchor(Up) and step 114 at the farm
    /// menu's Anchor(Up), so ANCHOR_POS.UP cursors and effects, and comments with no parent, attach
    /// to whichever screen is current.
    /// </summary>
    public GameObject anchorUp;
    /// <summary>
    /// Parent used for ANCHOR_POS.BOTTOM. inputCallBack also looks up the horse name bar beneath
    /// it.
    /// </summary>
    public GameObject anchorBottom;

    //カレント変数
    public bool statusMode = false;
    /// <summary>
    /// Step 15 treats any positive value as a change in progress and 10 as finished; step 115 also
    /// needs 10. Step 303 reads LayerFarmStableStatus's own modelChangeStep instead of this field.
    /// </summary>
    public int modelChangeStep = 0;
    /// <summary>
    /// When true, the next Update sends a tutorial reset request and skips the step switch. It is
    /// cleared first, so only one request is sent.
    /// </summary>
    public bool resetFlag = false;
    /// <summary>
    /// Passed to UtilityProject.getHorseAge with date 0 in step 8, and with the current calendar
    /// date in inputCallBack.
    /// </summary>
    public int horseAge = 0; 
    /// <summary>
    /// Indexes UtilityProject.SexString when inputCallBack rewrites the name bar. Step 8 passes sex
    /// 0 to the input prefab whatever this holds.
    /// </summary>
    public int horseSex = 0;
    /// <summary>
    /// The latest comment object. clearComment destroys it and nulls both it and comment.
    /// </summary>
    private GameObject commentObj = null;
    private Comment comment = null;
  /// <summary>
  /// Awake overwrites any serialized value with STEP_NONE, so a value set in the inspector does not
  /// reach the first Update.
  /// </summary>
  [SerializeField] public int step = STEP_NONE;
    /// <summary>
    /// Exposed only through isTouchGuard. Steps set it true while input is restricted and false
    /// where the player must operate the screen freely, such as the pickers at step 109 and the
    /// race button at step 113.
    /// </summary>
    private bool touchGuard = false;
    /// <summary>
    /// Non-null while the training layer is in use. It selects which branch EnableAllButton takes,
    /// and step 115 waits until Unity reports the destroyed layer as null.
    /// </summary>
    private GameObject trainingObj = null;
    /// <summary>
    /// At most one cursor is tracked. setCursor creates one only while this is null, and several
    /// steps treat null as "pointer currently hidden".
    /// </summary>
    private GameObject cursorObj = null;
    /// <summary>
    /// The name-entry prefab created at step 8. inputCallBack reads the entered name from it and
    /// then destroys it.
    /// </summary>
    private GameObject inputObj = null;
    /// <summary>
    /// Set by callBackFunc when the reset response arrives. The following Update consumes it,
    /// advances the week and tears the tutorial down.
    /// </summary>
    private bool farmUpdateFlag = false;
    /// <summary>
    /// Calendar date captured at step 213. Step 214 continues as soon as DataManager's date differs
    /// from it.
    /// </summary>
    private int date;
    /// <summary>
    /// Handle of the latest looping effect, so that clearEffect can stop it.
    /// </summary>
    private EffectManager.Item effectItem = null;
    /// <summary>
    /// Filled by inputCallBack and then inserted into the comments at steps 10 and 202.
    /// </summary>
    private string horseName;

    /// <summary>
    /// Destroyed at step 16, after a null check, and in tutorialSkip.
    /// </summary>
    private GameObject skipButtonObj = null;
    /// <summary>
    /// A static field rather than a const, so it cannot be a case label. Update's default branch
    /// handles it and does nothing, and checkTutorialReset returns false for it.
    /// </summary>
    public static int STEP_NONE = 10000;

    /// <summary>
    /// Chooses the parent in setCursor and startEffect: UP uses anchorUp, CENTER uses farm and
    /// BOTTOM uses anchorBottom.
    /// </summary>
    enum ANCHOR_POS {
        UP,
        CENTER,
        BOTTOM    
    }

    /// <summary>
    /// In setCursor, TOUCH loads the cursor1 animation and SCROLL the cursor2 animation; both use
    /// the same 55, 15 offset.
    /// </summary>
    enum CURSOR_TYPE {
        TOUCH,
        SCROLL
    }
    /// <summary>
    /// Runs before any Update, so the walkthrough stays idle in the default branch until step is
    /// given a number that has a case.
    /// </summary>
    void Awake() {
        step = STEP_NONE;
    } 

    // Use this for initialization
    void Start() {
    }
	
	// Update is called once per frame
	void Update () {
        // While a layer is loading, nothing runs, including the write to
        // DataManager.Instance.tutorialStep at the end, so no step advances during a load.
        if (SceneManager.Instance.hasLayerNowLoading()) {
            return;
        }

        //リセット
        if (resetFlag) {
            // The return below skips the step switch for this frame. callBackFunc then only sets
            // farmUpdateFlag, and the real teardown happens one frame later.
            resetFlag = false;
            HttpConnectionResetTutorial script = new HttpConnectionResetTutorial();
            script.initSendData();
            HttpConnection.CallBack callBack = callBackFunc;
            LayerConnection.ConnectionStart(script, callBack);
            return;
        }

        //牧場データの更新
        if (farmUpdateFlag) {
            // Runs on the first Update after the reset response. It advances the week with
            // sendNextWeek(0) and calls destroyTutorial, the same pair used at step 404 and in
            // tutorialSkip.
            farmUpdateFlag = false;
            LayerFarmStableStatus status = farm.gameObject.GetComponent<LayerFarmStableStatus>();
            status.sendNextWeek(0);
            status.destroyTutorial();
            return;
        }

        //チュートリアルを実行
        switch (step) {
            // Each action step below ends in step++. The empty case after it (1, 5, 7, 9, 11 and
            // so on) is a wait that only a callback can leave: callBackNext, callBackSaveStepFunc,
            // inputCallBack, selectionChanged or itemReceiveFunc.
            case STEP_START: {
                    touchGuard = true;
                    EnableAllButton(false);

                    // The player's stored name begins the first line; string.Empty is the fallback
                    // when nothing is stored under "NAME".
                    string name = PreviewLabs.PlayerPrefs.GetString("NAME", string.Empty);
                    string line1 = name + Localiz.str[151];
                    string line2 = Localiz.str[152];
                    string line3 = Localiz.str[153];
                    string line4 = Localiz.str[154];
                    string[] strList = { line1, line2, line3, line4 };
                    // setComment registers callBackNext, so step 1 waits until the comment calls
                    // back, which moves step to 2.
                    setComment(strList, new Vector3(0f, 707f, -150f), "common_message_face_2_0");

                    step++;
                }
                break;
            case 1: {
                }
                break;
            case 2: {
                    // Only the first horse icon (suffix "00") is enabled again after step 0
                    // disabled every button.
                    GameObject iconObj = horseIconPanel.transform.FindChild(LayerFarmStableStatus.HORSE_ICON + "00").gameObject;

                    FarmHorseIcon icon = iconObj.GetComponent<FarmHorseIcon>();
                    icon.enableButton(true);

                    Vector3 pos = new Vector3(0f, -50f, -5f);
                    Vector3 start = new Vector3(7.5f, 7.5f, 1f);
                    Vector3 goal = new Vector3(21.125f, 21.375f, 1f);
                    // The looping wave effect from start to goal scale, together with setCursor
                    // just below, is the highlight pattern repeated for every button the player
                    // must press.
                    startEffect(pos, start, goal, 0.5f);

                    setCursor(34f, -71f, 45f, CURSOR_TYPE.TOUCH);

                    touchGuard = true;

                    step++;
                }
                break;
            case 3: {
                    // Waits for statusMode to become true, then removes the pointer, effect and
                    // comment, locks input and moves on.
                    if (statusMode) {
                        EnableAllButton(false);
                        clearComment();
                        clearCursor();
                        clearEffect();

                        step++;
                    }
                }
                break;
            case 4: {
                    EnableAllButton(false);

                    touchGuard = true;
                    // Example: at step 4 this sends 5, step becomes 5 below, and
                    // callBackSaveStepFunc makes it 6 when the response arrives.
                    HttpConnectionSaveTutorial script = new HttpConnectionSaveTutorial();
                    script.initSendData(step + 1);
                    HttpConnection.CallBack callBack = callBackSaveStepFunc;
                    LayerConnection.ConnectionStart(script, callBack);

                    step++;
                }
                break;
            case 5: {
                }
                break;
            case 6: {
                    EnableAllButton(false);

                    string line1 = Localiz.str[155];
                    string line2 = Localiz.str[156];
                    string[] strList = { line1, line2 };
                    setComment(strList, new Vector3(0f, 707f, -150f), "common_message_face_2_0");

                    step++;
                }
                break;
            case 7: {
                }
                break;
            case 8: {
                    // The input prefab is placed under anchorUp at a fixed local position,
                    // rotation and scale before it is configured.
                    inputObj = Instantiate(Resources.Load("prefabs/layers/layerBorn/parts/BornInput")) as GameObject;
                    inputObj.transform.parent = anchorUp.transform;
                    inputObj.transform.localPosition = new Vector3(-0f, -120f, -50f);
                    inputObj.transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    inputObj.transform.localScale = new Vector3(1f, 1f, 1f);
                    // Configured for horse id 1 with sex 0. callBackName names inputCallBack, the
                    // method that moves step from 9 to 10 once a name is entered.
                    BornInput bornInput = inputObj.GetComponent<BornInput>();
                    bornInput.sex = 0;
                    // The age here uses date 0, whereas inputCallBack later uses the current
                    // calendar date.
                    bornInput.age = UtilityProject.getHorseAge(horseAge, 0);
                    bornInput.horseId = 1;                                      //チュートリアルで生まれる馬は1固定
                    bornInput.parentObj = this.gameObject;
                    bornInput.callBackName = "inputCallBack";
                    bornInput.breedingCountFlag = false;

                    // The Change button is disabled, so only the name can be edited.
                    GameObject changeBtnObj = inputObj.transform.FindChild("Button(Change)").gameObject;
                    NGUISupport.ButtonEnable(changeBtnObj, false);

                    step++;
                }
                break;
            case 9: {
                }
                break;
            case 10: {
                    clearComment();

                    // The [00FF00] prefix is an NGUI colour tag that shows the horse name line in
                    // green.
                    string line1 = "[00FF00]" + horseName + Localiz.str[157];
                    string[] strList = { line1, string.Empty };
                    setComment(strList, new Vector3(0f, 707f, -150f), "common_message_face_2_0");

                    step++;
                }
                break;
            case 11: {
                }
                break;
            case 12: {
                    clearComment();

                    string line1 = Localiz.str[158];
                    string line2 = Localiz.str[159];
                    string[] strList = { line1, line2 };
                    setComment(strList, new Vector3(0f, 707f, -150f), "common_message_face_2_0");

                    step++;
                }
                break;
            case 13: {
                }
                break;
            case 14: {
                    EnableAllButton(false);

                    // Only the Stable command button in the farm status panel is enabled again
                    // after EnableAllButton(false).
                    Transform anchor = farm.FindChild("Panel(Farm)/Anchor(Bottom)/FarmStatusFarm/Panel(Command)");
                    GameObject stableObj = anchor.FindChild("Button(Stable)").gameObject;
                    NGUISupport.ButtonEnable(stableObj, true);

                    Vector3 pos = new Vector3(0f, -182f, -5f);
                    Vector3 start = new Vector3(11.5625f, 5.4375f, 1f);
                    Vector3 goal = new Vector3(34.6875f, 16.3125f, 1f);
                    startEffect(pos, start, goal, 0.5f);

                    setCursor(0f, -192f, 45f, CURSOR_TYPE.TOUCH);

                    touchGuard = true;

                    step++;
                }
                break;
            case 15: {
                    // Once a model change has started (modelChangeStep > 0), the pointer and
                    // highlight are removed and input is locked again on every frame.
                    if (modelChangeStep > 0) {
                        EnableAllButton(false);
                        clearEffect();
                        clearCursor();
                    }

                    // Advances only when the status view is open and the model change has reached
                    // 10.
                    if (statusMode && modelChangeStep == 10) {
                        EnableAllButton(false);
                        clearComment();
                        touchGuard = true;

                        step++;
                    } else {
                        // While the CommonDialog under FarmStatusFarm exists, the pointer and
                        // effect stay hidden. When it is gone and no change has started, they are
                        // rebuilt. Example: the player opens the dialog and cancels it;
                        // modelChangeStep is still 0 and cursorObj is null, so the next frame
                        // restores both.
                        Transform dialogStatus = farm.FindChild("Panel(Farm)/Anchor(Bottom)/FarmStatusFarm/CommonDialog(Clone)");
                        if (dialogStatus != null) {
                            clearCursor();
                            clearEffect();
                        } else {
                            // cursorObj being null marks the highlight as cleared, so the effect
                            // and cursor are recreated once per clearing and not on every frame.
                            if (cursorObj == null) {
                                if (modelChangeStep > 0) {
                                    EnableAllButton(false);
                                } else {
                                    Vector3 pos = new Vector3(0f, -182f, -5f);
                                    Vector3 start = new Vector3(11.5625f, 5.4375f, 1f);
                                    Vector3 goal = new Vector3(34.6875f, 16.3125f, 1f);
                                    startEffect(pos, start, goal, 0.5f);
                                    setCursor(0f, -192f, 45f, CURSOR_TYPE.TOUCH);
                                }
                            }
                        }
                    }
                }
                break;
            case 16: {
                    if (skipButtonObj != null) {
                        Destroy(skipButtonObj);
                    }
                    // Jumps over 17–99 straight to the training-race block.
                    step = STEP_TRAINING_RACE;
                }
                break;
            // Reached by the jump from step 16 or by step being assigned 100. It saves 101, waits
            // at 101 for the response and continues at 102.
            case 100: {
                    if (step != STEP_TRAINING_RACE) {
                        UtilityFunction.errorLog("tutorial step error " + step);
                    }

                    touchGuard = true;
                    EnableAllButton(false);

                    HttpConnectionSaveTutorial script = new HttpConnectionSaveTutorial();
                    script.initSendData(step + 1);
                    HttpConnection.CallBack callBack = callBackSaveStepFunc;
                    LayerConnection.ConnectionStart(script, callBack);

                    step++;
                }
                break;
            case 101: {
                }
                break;
            case 102: {
                    // Asks the stable status layer to open the status view on every frame until
                    // statusMode reports it open.
                    if (!statusMode) {
                        LayerFarmStableStatus status = farm.gameObject.GetComponent<LayerFarmStableStatus>();
                        status.changeStatusMode(true);
                    } else {
                        step++;
                    }
                }
                break;
            case 103: {
                    string line1 = Localiz.str[160];
                    string line2 = Localiz.str[161];
                    string line3 = Localiz.str[162];
                    string line4 = Localiz.str[163];
                    string[] strList = { line1, line2, line3, line4 };
                    setComment(strList, new Vector3(0f, 707f, -150f), "common_message_face_1_0");

                    step++;
                }
                break;
            case 104: {
                }
                break;
            case 105: {
                    EnableAllButton(false);

                    // The Training button in the stable status command panel is the only button
                    // enabled. Its effect and cursor use the bottom anchor.
                    Transform anchor = farm.FindChild("Panel(Farm)/Anchor(Bottom)/FarmStatusStable/Panel(Command)");
                    GameObject runObj = anchor.FindChild("Button(Training)").gameObject;
                    NGUISupport.ButtonEnable(runObj, true);

                    Vector3 pos = new Vector3(-120f, -90f, -5f);
                    Vector3 start = new Vector3(11.5625f, 5.4375f, 1f);
                    Vector3 goal = new Vector3(34.6875f, 16.3125f, 1f);
                    startEffect(pos, start, goal, 0.5f, ANCHOR_POS.BOTTOM);

                    setCursor(-74f, -103f, 45f, CURSOR_TYPE.TOUCH, ANCHOR_POS.BOTTOM);

                    touchGuard = true;

                    step++;
                }
                break;
            case 106: {
                    // Polls for the training layer by its scene path on every frame. Once it is
                    // found, anchorUp is moved to the layer's Anchor(Up) and EnableAllButton
                    // switches to its training branch.
                    trainingObj = GameObject.Find("sceneTraining(Clone)/layerTraining");
                    if (trainingObj != null) {
                        EnableAllButton(false);
                        clearComment();
                        clearCursor();
                        clearEffect();

                        touchGuard = true;

                        anchorUp = trainingObj.transform.FindChild("Anchor(Up)").gameObject;
                        step++;
                    }
                }
                break;
            case 107: {
                    EnableAllButton(false);

                    string line1 = Localiz.str[164];
                    string line2 = Localiz.str[165];
                    string line3 = Localiz.str[166];
                    string[] strList = { line1, line2, line3 };
                    // The comment is attached to the training layer's Anchor(Up), at y 616 instead
                    // of the farm's 707.
                    setComment(strList, new Vector3(0f, 616f, -150f), "common_message_face_1_0", trainingObj.transform.FindChild("Anchor(Up)"));

                    step++;
                }
                break;
            case 108: {
                }
                break;
            case 109: {
                    EnableAllButton(false);

                    GameObject selectObj = trainingObj.transform.FindChild("Anchor(Up)/trainingSelect").gameObject;
                    // The three pickers are enabled so the player can choose the equipment asked
                    // for in the comment.
                    TrainingSelect select = selectObj.GetComponent<TrainingSelect>();
                    UIPickerVertical sledSlotObj, yokeSlotObj, sheetSlotObj;
                    select.getSlot(out sledSlotObj, out yokeSlotObj, out sheetSlotObj);
                    sledSlotObj.isEnabled = true;
                    yokeSlotObj.isEnabled = true;
                    sheetSlotObj.isEnabled = true;

                    // Each picker reports scroll stops to selectionChanged, which advances step
                    // when the required combination is set.
                    sledSlotObj.SCROLL_STOP_EVENT += selectionChanged;
                    yokeSlotObj.SCROLL_STOP_EVENT += selectionChanged;
                    sheetSlotObj.SCROLL_STOP_EVENT += selectionChanged;

                    GameObject omacokeObj = selectObj.transform.FindChild("Container/UIButtons/ButtonOmakase").gameObject;
                    NGUISupport.ButtonEnable(omacokeObj, true);

                    // The GameObject returned by SceneManager.Instance.peek() is used as the
                    // training scene and flagged as running under the tutorial.
                    GameObject sceneTrainingObj = SceneManager.Instance.peek();
                    SceneTraining sceneTraining = sceneTrainingObj.GetComponent<SceneTraining>();
                    sceneTraining.setTutorialFlag(true);

                    Vector3 pos = new Vector3(-173f, -397f, -50f);
                    Vector3 start = new Vector3(12.125f, 6.0625f, 1f);
                    Vector3 goal = new Vector3(36.375f, 18.1875f, 1f);
                    startEffect(pos, start, goal, 0.5f, ANCHOR_POS.UP);

                    setCursor(-125f, -409f, 90f, CURSOR_TYPE.TOUCH, ANCHOR_POS.UP);

                    // Checked once right away. If the pickers already show the required values,
                    // selectionChanged moves step to 110 and the step++ below lands on 111,
                    // skipping the wait.
                    selectionChanged();

                    // Input is left open so the pickers can be scrolled.
                    touchGuard = false;

                    step++;
                }
                break;
            case 110: {
                }
                break;
            case 111: {
                    string line1 = Localiz.str[167];
                    string[] strList = { line1 };
                    setComment(strList, new Vector3(0f, 616f, -150f), "common_message_face_1_0", trainingObj.transform.FindChild("Anchor(Up)"));

                    step++;
                }
                break;
            case 112: {
                }
                break;
            case 113: {
                    EnableAllButton(false);
                    clearCursor();
                    clearEffect();

                    // Only the Start Race button is enabled in addition to the pickers left open
                    // at step 109. Its highlight uses the training Anchor(Up).
                    GameObject raceObj = trainingObj.transform.FindChild("Anchor(Up)/trainingSelect/Container/UIButtons/ButtonStartRace").gameObject;
                    NGUISupport.ButtonEnable(raceObj, true);

                    Vector3 pos = new Vector3(120f, -397f, -10f);
                    Vector3 start = new Vector3(20.625f, 6.25f, 1f);
                    Vector3 goal = new Vector3(61.875f, 18.75f, 1f);
                    startEffect(pos, start, goal, 0.5f, ANCHOR_POS.UP);

                    setCursor(204f, -405f, 90f, CURSOR_TYPE.TOUCH, ANCHOR_POS.UP);

                    touchGuard = false;

                    step++;
                }
                break;
            case 114: {
                    // Waits until the training layer's TitleBar is gone, then locks input and
                    // points anchorUp back at the farm menu for the following steps.
                    Transform titlebarTrans = trainingObj.transform.FindChild("Anchor(Up)/TitleBar");
                    if (titlebarTrans == null) {
                        EnableAllButton(false);
                        clearComment();
                        clearCursor();
                        clearEffect();

                        touchGuard = true;

                        anchorUp = farm.FindChild("layerFarmMenu/Anchor(Up)").gameObject;
                        step++;
                    }
                }
                break;
            case 115: {
                    // Needs all three conditions: the training layer destroyed (Unity compares
                    // destroyed objects equal to null), the model change at 10 and the status view
                    // open. Buttons are disabled on every frame while it waits.
                    if (trainingObj == null && modelChangeStep == 10 && statusMode) {
                        step++;
                    }

                    EnableAllButton(false);
                }
                break;
            case 116: {
                    EnableAllButton(false);

                    string line1 = Localiz.str[168];
                    string line2 = Localiz.str[169];
                    string[] strList = { line1, line2 };
                    setComment(strList, new Vector3(0f, 707f, -150f), "common_message_face_1_0");

                    step++;
                }
                break;
            case 117: {
                }
                break;
            case 118: {
                    EnableAllButton(false);

                    // The recover dialog's item whose name ends in "1" is enabled by SendMessage.
                    // This has to come after EnableAllButton(false), which disables the whole
                    // dialog.
                    Transform recoverTopObj = farm.FindChild("CommonDialogRecover(Clone)/Anchor(Up)/Panel");
                    GameObject itemObj = recoverTopObj.FindChild("CommonDialogRecoverItem(Clone)1").gameObject;
                    itemObj.gameObject.SendMessage("enableButton", true);

                    touchGuard = true;

                    Vector3 pos = new Vector3(-70f, 68f, -350f);
                    Vector3 start = new Vector3(8.0625f, 9.8125f, 1f);
                    Vector3 goal = new Vector3(24.1875f, 29.4375f, 1f);
                    startEffect(pos, start, goal, 0.5f, ANCHOR_POS.UP);

                    setCursor(-36f, 24f, 45f, CURSOR_TYPE.TOUCH, ANCHOR_POS.UP);

                    step++;
                }
                break;
            case 119: {
                    // Continues only once the recover dialog object no longer exists under farm.
                    Transform dialogRecoverObj = farm.FindChild("CommonDialogRecover(Clone)");
                    if (dialogRecoverObj == null) {
                        EnableAllButton(false);
                        clearComment();
                        clearCursor();
                        clearEffect();

                        touchGuard = true;

                        step++;
                    }
                }
                break;
            case 120: {
                    string line1 = Localiz.str[170];
                    string[] strList = { line1, string.Empty };
                    setComment(strList, new Vector3(0f, 707f, -150f), "common_message_face_1_0");

                    step++;
                }
                break;
            case 121: {
                }
                break;
            case 122: {
                    clearComment();

                    string line1 = Localiz.str[171];
                    string line2 = Localiz.str[172];
                    string[] strList = { line1, line2 };
                    setComment(strList, new Vector3(0f, 707f, -150f), "common_message_face_1_0");

                    step++;
                }
                break;
            case 123: {
                }
                break;
            case 124: {
                    EnableAllButton(false);

                    Transform anchor = farm.FindChild("Panel(Farm)/Anchor(Bottom)/FarmStatusStable/Panel(Command)");
                    // The Run button is the only command enabled. The web view target set below is
                    // what it opens.
                    GameObject runObj = anchor.FindChild("Button(Run)").gameObject;
                    NGUISupport.ButtonEnable(runObj, true);

                    touchGuard = true;

                    Vector3 pos = new Vector3(120f, -90f, -5f);
                    Vector3 start = new Vector3(11.5625f, 5.4375f, 1f);
                    Vector3 goal = new Vector3(34.6875f, 16.3125f, 1f);
                    startEffect(pos, start, goal, 0.5f, ANCHOR_POS.BOTTOM);

                    setCursor(175f, -93f, 45f, CURSOR_TYPE.TOUCH, ANCHOR_POS.BOTTOM);

                    // Nothing in this class clears tutorialFlag. Step 125 waits until it turns
                    // false again.
                    DataManager.Instance.webView.pageTutorial = "race/recommendation?field=5&week=8&horse_id=1&tutorial=1";
                    DataManager.Instance.webView.tutorialFlag = true;

                    step++;
                }
                break;
            case 125: {
                    if (!DataManager.Instance.webView.tutorialFlag) {
                        // tutorialSuccess is reset to false here, and step 126 then waits for it
                        // to become true, so only a success reported after this point ends the
                        // race stage.
                        DataManager.Instance.webView.tutorialSuccess = false;
                        clearComment();
                        clearCursor();
                        clearEffect();

                        step++;
                    }
                }
                break;
            case 126: {
                    if (DataManager.Instance.webView.tutorialSuccess) {
                        // Jumps from 126 to 200, skipping 127–199.
                        step = STEP_RACE_AFTER;
                    }
                }
                break;
            case STEP_RACE_AFTER: {
                    if (step != STEP_RACE_AFTER) {
                        UtilityFunction.errorLog("tutorial step error " + step);
                    }

                    touchGuard = true;
                    EnableAllButton(false);

                    HttpConnectionSaveTutorial script = new HttpConnectionSaveTutorial();
                    // Saves 200 itself. step becomes 201 here, and the response moves it to 202.
                    script.initSendData(step);
                    HttpConnection.CallBack callBack = callBackSaveStepFunc;
                    LayerConnection.ConnectionStart(script, callBack);

                    step++;
                }
                break;
            case 201: {
                }
                break;
            case 202: {
                    EnableAllButton(false);

                    string line1 = Localiz.str[173] + horseName + Localiz.str[174];
                    string line2 = Localiz.str[175];
                    string line3 = Localiz.str[176];
                    string line4 = Localiz.str[177];
                    // The trailing empty entry is passed to the comment as a line of its own, as
                    // in several later comments.
                    string[] strList = { line1, line2, line3, line4, string.Empty };
                    setComment(strList, new Vector3(0f, 707f, -150f), "common_message_face_1_0");

                    step++;
                }
                break;
            case 203: {
                }
                break;
            case 204: {
                    clearComment();

                    step++;
                }
                break;
            case 205: {
                    string line1 = Localiz.str[178];
                    string line2 = Localiz.str[179];
                    string[] strList = { line1, line2, string.Empty };
                    setComment(strList, new Vector3(0f, 707f, -150f), "common_message_face_0_0");
                   
                    step++;
                }
                break;
            case 206: {
                }
                break;
            case 207: {
                    clearComment();

                    Vector3 pos = new Vector3(-104f, 361f, -1f);
                    Vector3 start = new Vector3(15.5f, 5.125f, 1f);
                    Vector3 goal = new Vector3(46.5f, 15.375f, 1.0f);
                    startEffect(pos, start, goal, 0.5f, ANCHOR_POS.UP);

                    // If the FarmInfo00 background exists, it is set to white; if it is missing,
                    // the colour change is skipped.
                    Transform bgTrans = farm.FindChild("layerFarmMenu/Anchor(Up)/FarmInfo00/Button/Background");
                    if (bgTrans != null) {
                        NGUISupport.changeSpriteColor(bgTrans.gameObject, new Color(1f, 1f, 1f));
                    }

                    string line1 = Localiz.str[180];
                    string line2 = Localiz.str[181];
                    string[] strList = { line1, line2, string.Empty };
                    setComment(strList, new Vector3(0f, 600f, -150f), "common_message_face_1_0");

                    step++;
                }
                break;
            case 208: {
                }
                break;
            case 209: {
                    clearComment();
                    EnableAllButton(false);
                    clearEffect();

                    step++;
                }
                break;
            case 210: {
                    clearComment();

                    // Configures a full-screen web view with only a close button for the first
                    // summary page, disables the current scene and pushes sceneWebView. Step 211
                    // waits for tutorialFlag to fall back to false.
                    DataManager.Instance.webView.titlName = Localiz.str[182];
                    DataManager.Instance.webView.apps = "web";
                    DataManager.Instance.webView.page = "tutorial_summary_01/index";
                    DataManager.Instance.webView.buttonClose = true;
                    DataManager.Instance.webView.buttonBack = false;
                    DataManager.Instance.webView.tutorialFlag = true;
                    DataManager.Instance.webView.fullscreenFlag = true;

                    SceneManager.Instance.disable();
                    SceneManager.Instance.push("sceneWebView");

                    step++;
                }
                break;
            case 211: {
                    if (!DataManager.Instance.webView.tutorialFlag) {
                        EnableAllButton(false);

                        touchGuard = true;

                        string line1 = Localiz.str[183];
                        string line2 = Localiz.str[184];
                        string[] strList = { line1, line2 };
                        // anchorUp is passed explicitly, which is the same parent setComment uses
                        // when none is given.
                        setComment(strList, new Vector3(0f, 511f, -150f), "common_message_face_1_0", anchorUp.transform);

                        step++;
                    }
                }
                break;
            case 212: {
                }
                break;
            case 213: {
                    Transform bgTrans = farm.FindChild("layerFarmMenu/Anchor(Up)/Calendar");
                    // The calendar button is the only one enabled here, and the date is recorded
                    // so that step 214 can detect the advance.
                    GameObject calendarBoxObj = bgTrans.FindChild("Button").gameObject;

                    NGUISupport.ButtonEnable(calendarBoxObj, true);
                    touchGuard = true;

                    Vector3 pos = new Vector3(261f, 250f, -50f);
                    Vector3 start = new Vector3(7.0625f, 5.3125f, 1f);
                    Vector3 goal = new Vector3(21.1875f, 15.9375f, 1f);
                    startEffect(pos, start, goal, 0.5f, ANCHOR_POS.UP);

                    setCursor(220f, 250f, -90f, CURSOR_TYPE.TOUCH, ANCHOR_POS.UP);

                    date = DataManager.Instance.calender.date;

                    step++;
                }
                break;
            case 214: {
                    // Any change of date ends the wait, whatever the new value is.
                    if (date != DataManager.Instance.calender.date) {
                        EnableAllButton(false);

                        touchGuard = true;

                        clearComment();
                        clearCursor();
                        clearEffect();

                        string line1 = Localiz.str[185];
                        string line2 = Localiz.str[186];
                        string[] strList = { line1, line2, string.Empty };
                        setComment(strList, new Vector3(0f, 511f, -150f), "common_message_face_1_0");

                        Vector3 pos = new Vector3(198f, 462f, -1f);
                        Vector3 start = new Vector3(4f, 4f, 1f);
                        Vector3 goal = new Vector3(8f, 8f, 1f);
                        startEffect(pos, start, goal, 0.5f, ANCHOR_POS.UP);

                        step++;
                    }
                }
                break;
            case 215: {
                }
                break;
            case 216: {
                    clearComment();
                    clearEffect();

                    string line1 = Localiz.str[187];
                    string line2 = Localiz.str[188];
                    string[] strList = { line1, line2, string.Empty };
                    setComment(strList, new Vector3(0f, 511f, -150f), "common_message_face_1_0");

                    step++;
                }
                break;
            case 217: {
                }
                break;
            case 218: {
                    clearComment();
                    // Input is fully reopened before the breeding phase. step is set to 300 before
                    // sendNextWeek(0), so the 300 save runs on a later Update.
                    EnableAllButton(true);
                    touchGuard = false;
                    clearEffect();

                    step = STEP_BREEDING;

                    LayerFarmStableStatus status = farm.gameObject.GetComponent<LayerFarmStableStatus>();
                    status.sendNextWeek(0);
                }
                break;
            case STEP_BREEDING: {
                    if (step != STEP_BREEDING) {
                        UtilityFunction.errorLog("tutorial step error " + step);
                    }

                    touchGuard = true;
                    EnableAllButton(false);

                    HttpConnectionSaveTutorial script = new HttpConnectionSaveTutorial();
                    // Saves 300 as-is. The response moves step from 301 to 302.
                    script.initSendData(step);
                    HttpConnection.CallBack callBack = callBackSaveStepFunc;
                    LayerConnection.ConnectionStart(script, callBack);

                    step++;
                }
                break;
            case 301: {
                }
                break;
            case 302: {
                    DataManager.Calender calender = DataManager.Instance.calender;
                    // Waits for the calendar to reach month 4, week 1, keeping Shop and Horse
                    // disabled on every frame until then. Once there, the status view is closed by
                    // sending pushButtonBack on each frame; with the farm view shown, the week is
                    // advanced and step moves on.
                    if (calender.month == 4 && calender.week == 1) {
                        if (!statusMode) {
                            if (farm == null) {
                                // farm can be null at this point, so it is found again by the
                                // layer's clone name before use. If it is still missing, the step
                                // waits.
                                GameObject farmObj = GameObject.Find("layerFarmStableStatus(Clone)");
                                if (farmObj != null) {
                                    farm = farmObj.transform;
                                }
                            }
                            if (farm != null) {
                                LayerFarmStableStatus status = farm.gameObject.GetComponent<LayerFarmStableStatus>();
                                status.sendNextWeek(0);

                                step++;
                            }
                        } else {
                            farm.gameObject.SendMessage("pushButtonBack");
                        }
                    } else {
                        if (farm != null) {
                            Transform anchor = farm.FindChild("layerFarmMenu/Anchor(Bottom)");
                            if (anchor != null) {
                                GameObject shopObj = anchor.FindChild("Button(Shop)").gameObject;
                                NGUISupport.ButtonEnable(shopObj, false);

                                GameObject horseObj = anchor.FindChild("Button(Horse)").gameObject;
                                NGUISupport.ButtonEnable(horseObj, false);
                            }
                        }
                    }
                }
                break;
            case 303: {
                    LayerFarmStableStatus status = farm.gameObject.GetComponent<LayerFarmStableStatus>();
                    // Uses the status layer's own modelChangeStep. 0 advances. 10 sets
                    // modelChangeLock and calls changeHomeModelManager(0, true), repeating on each
                    // frame while the value stays at 10.
                    if (status.modelChangeStep == 0) {
                        step++;
                    } else if (status.modelChangeStep == 10) {
                        status.modelChangeLock = true;
                        status.changeHomeModelManager(0, true);
                    }
                }
                break;
            case 304: {
                    touchGuard = true;
                    EnableAllButton(false);

                    // Starts the farm BGM only when it is neither playing nor queued, so an
                    // already running track is not restarted.
                    if (SoundManager.getNowBgm() != SoundManager.BGM.FARM && SoundManager.getNextBgm() != SoundManager.BGM.FARM) {
                        SoundManager.playBgm(SoundManager.BGM.FARM, 1.0f, false);
                    }

                    string line1 = Localiz.str[189];
                    string line2 = Localiz.str[190];
                    string[] strList = { line1, line2 };
                    setComment(strList, new Vector3(0f, 707f, -150f), "common_message_face_2_0");

                    step++;
                }
                break;
            case 305: {
                }
                break;
            case 306: {
                    EnableAllButton(false);

                    touchGuard = true;

                    Transform anchor = farm.FindChild("layerFarmMenu/Anchor(Bottom)");
                    GameObject shopObj = anchor.FindChild("Button(Shop)").gameObject;
                    NGUISupport.ButtonEnable(shopObj, true);

                    Vector3 pos = new Vector3(-125f, -379f, -105f);
                    Vector3 start = new Vector3(7.4375f, 6.0625f, 1.0f);
                    Vector3 goal = new Vector3(22.3125f, 18.1875f, 1.0f);
                    startEffect(pos, start, goal, 0.5f, ANCHOR_POS.BOTTOM);

                    setCursor(-100f, -379f, 90f, CURSOR_TYPE.TOUCH, ANCHOR_POS.BOTTOM);

                    // The Shop button is enabled, and the web view is pointed at the tutorial sale
                    // page. Step 307 waits for tutorialFlag to clear.
                    DataManager.Instance.webView.pageTutorial = "sale/index?tutorial=1&sale_id=0";
                    DataManager.Instance.webView.tutorialFlag = true;

                    step++;
                }
                break;
            case 307: {
                    if (!DataManager.Instance.webView.tutorialFlag) {
                        EnableAllButton(false);
                        clearComment();
                        clearCursor();
                        clearEffect();

                        step++;
                    }
                }
                break;
            case 308: {
                    LayerFarmStableStatus status = farm.gameObject.GetComponent<LayerFarmStableStatus>();
                    // Releases the modelChangeLock taken at step 303.
                    status.modelChangeLock = false;

                    string line1 = Localiz.str[191];
                    string line2 = Localiz.str[192];
                    string[] strList = { line1, line2 };
                    setComment(strList, new Vector3(0f, 707f, -150f), "common_message_face_2_0");

                    step++;
                }
                break;
            case 309: {
                }
                break;
            case 310: {
                    EnableAllButton(false);

                    touchGuard = true;

                    Transform anchor = farm.FindChild("layerFarmMenu/Anchor(Bottom)");
                    GameObject horseObj = anchor.FindChild("Button(Horse)").gameObject;
                    NGUISupport.ButtonEnable(horseObj, true);

                    Vector3 pos = new Vector3(125f, -379f, -105f);
                    Vector3 start = new Vector3(7.4375f, 6.0625f, 1.0f);
                    Vector3 goal = new Vector3(22.3125f, 18.1875f, 1.0f);
                    startEffect(pos, start, goal, 0.5f, ANCHOR_POS.BOTTOM);

                    setCursor(168f, -379f, 90f, CURSOR_TYPE.TOUCH, ANCHOR_POS.BOTTOM);

                    // The Horse button is enabled with the tutorial gacha page as the web view
                    // target, and step 311 waits for tutorialFlag to clear.
                    DataManager.Instance.webView.pageTutorial = "tutorial_gacha/index";
                    DataManager.Instance.webView.tutorialFlag = true;

                    step++;
                }
                break;
            case 311: {
                    if (!DataManager.Instance.webView.tutorialFlag) {
                        EnableAllButton(false);
                        clearComment();
                        clearCursor();
                        clearEffect();

                        touchGuard = true;

                        step++;
                    }
                }
                break;
            case 312: {
                    string line1 = Localiz.str[193];
                    string[] strList = { line1 };
                    setComment(strList, new Vector3(0f, 707f, -150f), "common_message_face_2_0");

                    step++;
                }
                break;
            case 313: {
                }
                break;
            case 314: {
                    EnableAllButton(false);

                    GameObject iconObj = horseIconPanel.transform.FindChild(LayerFarmStableStatus.HORSE_ICON + "00").gameObject;

                    FarmHorseIcon icon = iconObj.GetComponent<FarmHorseIcon>();
                    icon.enableButton(true);

                    Vector3 pos = new Vector3(0f, -70f, -5f);
                    Vector3 start = new Vector3(7.0625f, 7.125f, 1f);
                    Vector3 goal = new Vector3(21.1875f, 21.375f, 1f);
                    startEffect(pos, start, goal, 0.5f, ANCHOR_POS.BOTTOM);

                    // The cursor uses setCursor's default bottom anchor, matching the effect's
                    // explicit BOTTOM.
                    setCursor(43f, -73f, 45f, CURSOR_TYPE.TOUCH);

                    touchGuard = true;

                    step++;
                }
                break;
            case 315: {
                    if (statusMode) {
                        EnableAllButton(false);
                        clearComment();
                        clearCursor();
                        clearEffect();

                        // Input is reopened when the status view appears, and step 316 closes it
                        // again on the next frame.
                        touchGuard = false;

                        step++;
                    }
                }
                break;
            case 316: {
                    touchGuard = true;
                    EnableAllButton(false);
                    step++;
                }
                break;
            case 317: {
                    EnableAllButton(false);

                    string line1 = Localiz.str[194];
                    string[] strList = { line1 };
                    setComment(strList, new Vector3(0f, 707f, -150f), "common_message_face_2_0");

                    step++;
                }
                break;
            case 318: {
                }
                break;
            case 319: {
                    EnableAllButton(false);

                    Transform anchor = farm.FindChild("Panel(Farm)/Anchor(Bottom)/FarmStatusBreeding/Panel(Command)");
                    // Only the Copulation button in the breeding command panel is enabled, with
                    // the tutorial breed page as the web view target.
                    GameObject copOnObj = anchor.FindChild("Button(Copulation)").gameObject;
                    NGUISupport.ButtonEnable(copOnObj, true);

                    touchGuard = true;
                    setCursor(60f, -194f, 45f, CURSOR_TYPE.TOUCH, ANCHOR_POS.BOTTOM);

                    Vector3 pos = new Vector3(0f, -179f, -5f);
                    Vector3 start = new Vector3(11.5625f, 5.4375f, 1f);
                    Vector3 goal = new Vector3(34.6875f, 16.3125f, 1f);
                    startEffect(pos, start, goal, 0.5f, ANCHOR_POS.BOTTOM);

                    DataManager.Instance.webView.pageTutorial = "tutorial_breed/index";
                    DataManager.Instance.webView.tutorialFlag = true;

                    step++;
                }
                break;
            case 320: {
                    if (!DataManager.Instance.webView.tutorialFlag) {
                        EnableAllButton(false);
                        clearComment();
                        clearCursor();
                        clearEffect();

                        step++;
                    }
                }
                break;
            case 321: {
                    EnableAllButton(false);

                    string line1 = Localiz.str[195];
                    string[] strList = { line1, string.Empty };
                    setComment(strList, new Vector3(0f, 707f, -150f), "common_message_face_2_0");

                    step++;
                }
                break;
            case 322: {
                }
                break;
            case 323: {
                    EnableAllButton(false);
                    clearComment();
                    touchGuard = false;

                    // Second summary page, shown the same way as at step 210. Step 324 advances
                    // when tutorialFlag clears.
                    DataManager.Instance.webView.titlName = Localiz.str[196];
                    DataManager.Instance.webView.apps = "web";
                    DataManager.Instance.webView.page = "tutorial_summary_02/index";
                    DataManager.Instance.webView.buttonClose = true;
                    DataManager.Instance.webView.buttonBack = false;
                    DataManager.Instance.webView.tutorialFlag = true;
                    DataManager.Instance.webView.fullscreenFlag = true;

                    SceneManager.Instance.disable();
                    SceneManager.Instance.push("sceneWebView");

                    step++;
                }
                break;
            case 324: {
                    if (!DataManager.Instance.webView.tutorialFlag) {
                        step++;
                    }
                }
                break;
            case 325: {
                    string line1 = Localiz.str[197];
                    string line2 = Localiz.str[198];
                    string[] strList = { line1, line2 };
                    setComment(strList, new Vector3(0f, 707f, -150f), "common_message_face_2_0");

                    step++;
                }
                break;
            case 326: {
                }
                break;
            case 327: {
                    EnableAllButton(false);

                    touchGuard = true;

                    HttpConnectionSaveTutorial script = new HttpConnectionSaveTutorial();
                    // Saves 328 (STEP_PRESENT). The response moves step from 328 to 329.
                    script.initSendData(step + 1);
                    HttpConnection.CallBack callBack = callBackSaveStepFunc;
                    LayerConnection.ConnectionStart(script, callBack);

                    step++;
                }
                break;
            case STEP_PRESENT: {
            }
                break;
            case 329:
                {
                // Each reward step from 329 to 337 opens one receive dialog with a localized name,
                // an icon path and a count. itemReceiveFunc is named as the callback and
                // increments step, so the steps 330, 332, 334, 336 and 338 wait for it.
                var param1 = new System.Collections.Hashtable();
                param1["quest_state"] = "3";
                param1["quest_reward_name"] = Localiz.str[199];
                param1["img_name"] = "item/icon_item_100001.png";
                param1["count"] = "10";
                param1["quest_reward_comment"] = string.Empty;
                param1["callBackFunc"] = "itemReceiveFunc";
                // The callback target is this component's GameObject, where itemReceiveFunc lives.
                param1["callBackTarget"] = base.gameObject;

                DialogQuest.startReceive(farm.gameObject, -300, param1);
                step++;
            }
                break;
            case 330:
                {
            }
                break;
            case 331:
                {
                var param1 = new System.Collections.Hashtable();
                param1["quest_state"] = "3";
                param1["quest_reward_name"] = Localiz.str[200];
                param1["img_name"] = "item/icon_item_100002.png";
                param1["count"] = "10";
                param1["quest_reward_comment"] = string.Empty;
                param1["callBackFunc"] = "itemReceiveFunc";
                param1["callBackTarget"] = base.gameObject;

                DialogQuest.startReceive(farm.gameObject, -300, param1);
                step++;
            }
                break;
            case 332:
                {
            }
                break;
            case 333:
                {
                var param1 = new System.Collections.Hashtable();
                param1["quest_state"] = "3";
                param1["quest_reward_name"] = Localiz.str[201];
                param1["img_name"] = "item/icon_item_100010.png";
                param1["count"] = "3";
                param1["quest_reward_comment"] = string.Empty;
                param1["callBackFunc"] = "itemReceiveFunc";
                param1["callBackTarget"] = base.gameObject;

                DialogQuest.startReceive(farm.gameObject, -300, param1);
                step++;
            }
                break;
            case 334:
                {
            }
                break;
            case 335:
                {
                var param1 = new System.Collections.Hashtable();
                param1["quest_state"] = "3";
                param1["quest_reward_name"] = Localiz.str[202];
                param1["img_name"] = "item/icon_item_100040.png";
                param1["count"] = "200";
                param1["quest_reward_comment"] = string.Empty;
                param1["callBackFunc"] = "itemReceiveFunc";
                param1["callBackTarget"] = base.gameObject;

                DialogQuest.startReceive(farm.gameObject, -300, param1);
                step++;
            }
                break;
            case 336:
                {
            }
                break;
            case 337:
                {
                var param1 = new System.Collections.Hashtable();
                param1["quest_state"] = "3";
                param1["quest_reward_name"] = Localiz.str[203];
                param1["img_name"] = "item/icon_item_100050.png";
                param1["count"] = "30";
                param1["quest_reward_comment"] = string.Empty;
                param1["callBackFunc"] = "itemReceiveFunc";
                param1["callBackTarget"] = base.gameObject;

                DialogQuest.startReceive(farm.gameObject, -300, param1);
                step++;
            }
                break;
            case 338: {
            }
                break;
            case 339: {
                    clearComment();
                    EnableAllButton(false);

                    LayerFarmStableStatus status = farm.gameObject.GetComponent<LayerFarmStableStatus>();
                    // Advances the week once all rewards have been received.
                    status.sendNextWeek(0);

                    step++;
                }
                break;
            case 340: {
                    string line1 = Localiz.str[204];
                    string[] strList = { line1, string.Empty };
                    setComment(strList, new Vector3(0f, 538f, -150f), "common_message_face_2_0");

                    // Highlights the farm menu's upper-left area under the UP anchor while the
                    // comment is shown.
                    Vector3 pos = new Vector3(-275, 270f, -100f);
                    Vector3 start = new Vector3(5.125f, 5.1875f, 1.0f);
                    Vector3 goal = new Vector3(15.375f, 15.5625f, 1.0f);
                    startEffect(pos, start, goal, 0.5f, ANCHOR_POS.UP);

                    step++;
                }
                break;
            case 341: {
                }
                break;
            case 342: {
                    clearComment();
                    clearEffect();
                    EnableAllButton(false);

                    // Jumps from 342 to STEP_ASSET_LOAD.
                    step = STEP_ASSET_LOAD;
                }
                break;
            case STEP_ASSET_LOAD: {
                    if (step != STEP_ASSET_LOAD) {
                        UtilityFunction.errorLog("tutorial step error " + step);
                    }
                    // Saves 400 as-is. Step 401 waits for the response, and 402 continues.
                    HttpConnectionSaveTutorial script = new HttpConnectionSaveTutorial();
                    script.initSendData(step);
                    HttpConnection.CallBack callBack = callBackSaveStepFunc;
                    LayerConnection.ConnectionStart(script, callBack);

                    step++;
                }
                break;
            case 401: {
                }
                break;
            case 402: {
                    // Closes the status view if it is open, then reopens all input.
                    if (!statusMode) {
                        EnableAllButton(true);
                        touchGuard = false;

                        step++;
                    } else {
                        farm.gameObject.SendMessage("pushButtonBack");
                    }
                }
                break;
            case 403: {
                    LayerFarmStableStatus status = farm.gameObject.GetComponent<LayerFarmStableStatus>();
                    // Selects horse id 1 to open its status view. Step 404 waits for that.
                    status.goSelectHorse(1); //チュートリアル的にも固定

                    step++;
                }
                break;
            case 404: {
                    // Ends the walkthrough once the status view is open: it sets STEP_MAX, then
                    // calls the same sendNextWeek and destroyTutorial pair as tutorialSkip.
                    if (statusMode) {
                        step = STEP_MAX;
                        LayerFarmStableStatus status = farm.gameObject.GetComponent<LayerFarmStableStatus>();
                        status.sendNextWeek(0);
                        status.destroyTutorial();
                    }
                }
                break;
            case 500:
            {
                    // step is not changed in this case, so the event is tracked on each Update
                    // that runs while step stays 500.
                    com.adjust.sdk.AdjustEvent adjustEvent =
				        new com.adjust.sdk.AdjustEvent("ADJUST_EVENT_TOKEN");
			        com.adjust.sdk.Adjust.trackEvent(adjustEvent);
                }
                break;
            // Covers STEP_NONE and any number without a case; nothing happens, and step is only
            // copied to DataManager.
            default: {
                }
                break;
        }

        // Mirrored on every Update that is not cut short by the loading, reset or farm-update
        // returns above.
        DataManager.Instance.tutorialStep = step;
    }

    /// <summary>
    /// Registered by setComment. It is what moves each comment-wait step on.
    /// </summary>
    private void callBackNext() {
        step++;
    }

    /// <summary>
    /// Ends the walkthrough from any step. It removes the skip button, reopens input, clears the
    /// pointer, effect and comment, drops touchGuard, sets STEP_MAX, then advances the week and
    /// destroys the tutorial.
    /// </summary>
    private void tutorialSkip() {
        Destroy(skipButtonObj);

        EnableAllButton(true);
        clearComment();
        clearCursor();
        clearEffect();
        touchGuard = false;

        step = STEP_MAX;

        LayerFarmStableStatus status = farm.gameObject.GetComponent<LayerFarmStableStatus>();
        status.sendNextWeek(0);
        status.destroyTutorial();
    }

    /// <summary>
    /// Looks the pickers up again through trainingObj, so it needs the training layer to still be
    /// loaded.
    /// </summary>
    private void selectionChanged() {
        GameObject selectObj = trainingObj.transform.FindChild("Anchor(Up)/trainingSelect").gameObject;
        TrainingSelect select = selectObj.GetComponent<TrainingSelect>();
        UIPickerVertical sledSlotObj, yokeSlotObj, sheetSlotObj;
        select.getSlot(out sledSlotObj, out yokeSlotObj, out sheetSlotObj);

        // The required combination is sled 1, yoke 0 and sheet 1; any other combination leaves
        // step unchanged. step is incremented, not assigned, so it advances from whatever value it
        // holds.
        if (sledSlotObj.value == 1 && yokeSlotObj.value == 0 && sheetSlotObj.value == 1) {
            EnableAllButton(false);

            clearComment();
            clearCursor();

            touchGuard = true;

            step++;
        }
    }

    //任意に指定して飛ばしそうなので・・・
    public static bool checkTutorialReset(int step) {
        // Returns false for STEP_START, the four save checkpoints and STEP_MAX, and true for any
        // other step. Example: 105 gives true, 200 gives false.
        switch (step) {
            case STEP_START:
            case STEP_TRAINING_RACE:
            case STEP_RACE_AFTER:
            case STEP_BREEDING:
            case STEP_ASSET_LOAD:
            case STEP_MAX:
                return false;

            default:
                // STEP_NONE cannot be a case label because it is not const, so it is excluded
                // here. Example: 10000 gives false.
                return step != STEP_NONE;
        }
    }

    public bool isTouchGuard() {
        return touchGuard;
    }

    /// <summary>
    /// Toggles the buttons of whichever screen is active. With trainingObj null it toggles the farm
    /// menu, quest icons, banner collider, status bar and calendar buttons, plus either the horse
    /// icons (farm view) or the status command panels (status view). Otherwise it toggles the
    /// training title bar, the Omakase and Start Race buttons and the three pickers.
    /// </summary>
    private void EnableAllButton(bool flag) {
        if (trainingObj == null) {

            Transform calendarBkTrans = farm.FindChild("layerFarmMenu/Anchor(Up)/Calendar");
            GameObject calendarBoxObj = calendarBkTrans.FindChild("Button").gameObject;
            NGUISupport.ButtonEnable(calendarBoxObj, flag);

            GameObject backBtnObj = farm.FindChild("layerFarmMenu/Anchor(Bottom)/Button(Back)").gameObject;
            NGUISupport.ButtonEnable(backBtnObj, flag);

            GameObject horseBtnObj = farm.FindChild("layerFarmMenu/Anchor(Bottom)/Button(Horse)").gameObject;
            NGUISupport.ButtonEnable(horseBtnObj, flag);

            GameObject menuBtnObj = farm.FindChild("layerFarmMenu/Anchor(Bottom)/Button(Menu)").gameObject;
            NGUISupport.ButtonEnable(menuBtnObj, flag);

            GameObject raceBtnObj = farm.FindChild("layerFarmMenu/Anchor(Bottom)/Button(Race)").gameObject;
            NGUISupport.ButtonEnable(raceBtnObj, flag);

            GameObject shopBtnObj = farm.FindChild("layerFarmMenu/Anchor(Bottom)/Button(Shop)").gameObject;
            NGUISupport.ButtonEnable(shopBtnObj, flag);

            questManager.enableButton(flag);

            // The banner is found by global name and only its BoxCollider is toggled; a missing
            // banner is skipped.
            GameObject banner = GameObject.Find("Banner");

            if (banner != null) {
                BoxCollider col = banner.GetComponent<BoxCollider>();
                col.enabled = flag;
            }
            
            GameObject medalBtnObj = farm.FindChild("layerFarmMenu/Anchor(Up)/StatusBar/Button(Medal)").gameObject;
            if (medalBtnObj != null) {
                NGUISupport.ButtonEnable(medalBtnObj, flag);
            }

            GameObject shellBtnObj = farm.FindChild("layerFarmMenu/Anchor(Up)/StatusBar/Button(Shell)").gameObject;
            if (shellBtnObj != null) {
                NGUISupport.ButtonEnable(shellBtnObj, flag);
            }

            Transform callender0ButtonTrans = farm.FindChild("layerFarmMenu/Anchor(Up)/FarmInfo00/Button");
            if (callender0ButtonTrans != null) {
                NGUISupport.ButtonEnable(callender0ButtonTrans.gameObject, flag);
            }

            Transform callender1ButtonTrans = farm.FindChild("layerFarmMenu/Anchor(Up)/FarmInfo01/Button");
            if (callender1ButtonTrans != null) {
                NGUISupport.ButtonEnable(callender1ButtonTrans.gameObject, flag);
            }

            Transform callenderChangeButtonTrans = farm.FindChild("layerFarmMenu/Anchor(Up)/FarmInfo99/Button");
            if (callenderChangeButtonTrans != null) {
                NGUISupport.ButtonEnable(callenderChangeButtonTrans.gameObject, flag);
            }

            // Outside the status view, every horse icon under horseIconPanel is toggled, found by
            // name prefix among all descendants.
            if (!statusMode) {
                Transform[] transList = horseIconPanel.transform.GetComponentsInChildren<Transform>();
                foreach (Transform trans in transList) {
                    if (trans.gameObject.name.StartsWith(LayerFarmStableStatus.HORSE_ICON)) {
                        FarmHorseIcon icon = trans.gameObject.GetComponent<FarmHorseIcon>();
                        icon.enableButton(flag);
                    }
                }
            }

            // In the status view, each of the three command panels is handled only if it currently
            // exists.
            if (statusMode) {
                Transform bottomF = farm.FindChild("Panel(Farm)/Anchor(Bottom)/FarmStatusFarm/Panel(Command)");
                if (bottomF != null) {                                              //エラー対策ってだけで原因は現状不明
                    GameObject botBtnObj = bottomF.FindChild("Button(Info)").gameObject;
                    NGUISupport.ButtonEnable(botBtnObj, flag);
                    botBtnObj = bottomF.FindChild("Button(Stable)").gameObject;
                    NGUISupport.ButtonEnable(botBtnObj, flag);
                }

                Transform bottomS = farm.FindChild("Panel(Farm)/Anchor(Bottom)/FarmStatusStable/Panel(Command)");
                if (bottomS != null) {                                              //エラー対策ってだけで原因は現状不明
                    GameObject botBtnObj = bottomS.FindChild("Button(Info)").gameObject;
                    NGUISupport.ButtonEnable(botBtnObj, flag);
                    botBtnObj = bottomS.FindChild("Button(Run)").gameObject;
                    NGUISupport.ButtonEnable(botBtnObj, flag);
                    botBtnObj = bottomS.FindChild("Button(Training)").gameObject;
                    NGUISupport.ButtonEnable(botBtnObj, flag);
                    botBtnObj = bottomS.FindChild("Button(Rest)").gameObject;
                    NGUISupport.ButtonEnable(botBtnObj, flag);
                }

                Transform bottomB = farm.FindChild("Panel(Farm)/Anchor(Bottom)/FarmStatusBreeding/Panel(Command)");
                if (bottomB != null) {                                              //エラー対策ってだけで原因は現状不明
                    GameObject botBtnObj = bottomB.FindChild("Button(Copulation)").gameObject;
                    NGUISupport.ButtonEnable(botBtnObj, flag);
                    botBtnObj = bottomB.FindChild("Button(Info)").gameObject;
                    NGUISupport.ButtonEnable(botBtnObj, flag);
                }
            }

            // The recover dialog always receives false whatever flag is, so EnableAllButton(true)
            // leaves it disabled. Step 118 enables one item explicitly afterwards.
            Transform dialogRecoverTrans = farm.FindChild("CommonDialogRecover(Clone)");
            if (dialogRecoverTrans != null) {
                dialogRecoverTrans.gameObject.SendMessage("enableButton", false);
            }
        } else {
            // The training branch handles the title bar and the select panel separately, so either
            // can be missing.
            Transform titlebarTrans = trainingObj.transform.FindChild("Anchor(Up)/TitleBar");
            if (titlebarTrans != null) {
                GameObject closeObj = titlebarTrans.FindChild("Button(Close)").gameObject;
                NGUISupport.ButtonEnable(closeObj, flag);
            }

            Transform selectTrans = trainingObj.transform.FindChild("Anchor(Up)/trainingSelect");
            if (selectTrans != null) {
                 GameObject omacokeObj = selectTrans.transform.FindChild("Container/UIButtons/ButtonOmakase").gameObject;
                 NGUISupport.ButtonEnable(omacokeObj, flag);

                 GameObject raceObj = selectTrans.transform.FindChild("Container/UIButtons/ButtonStartRace").gameObject;
                 NGUISupport.ButtonEnable(raceObj, flag);
             }

            if (selectTrans != null) {
                GameObject selectObj = selectTrans.gameObject;
                TrainingSelect select = selectObj.GetComponent<TrainingSelect>(); //PickerSelectからTrainingSelectのactivateToggleのを呼ぶのは複雑になりそうなのでここにベタで書く
                UIPickerVertical sledSlotObj, yokeSlotObj, sheetSlotObj;
                select.getSlot(out sledSlotObj, out yokeSlotObj, out sheetSlotObj);

                // Only the sled picker is null-checked; the other two are assumed present whenever
                // it is.
                if (sledSlotObj != null) {
                    sledSlotObj.isEnabled = flag;
                    yokeSlotObj.isEnabled = flag;
                    sheetSlotObj.isEnabled = flag;
                }
            }
        }
    }

    /// <summary>
    /// Creates the cursor only on the first call after clearCursor. Later calls move and rotate the
    /// existing cursor but keep the parent and animation chosen when it was created. Example: after
    /// setCursor(..., ANCHOR_POS.UP), a call with BOTTOM only repositions it within the UP anchor.
    /// </summary>
    private void setCursor(float x, float y, float rot, CURSOR_TYPE type, ANCHOR_POS anchor = ANCHOR_POS.BOTTOM) {
        if (cursorObj == null) {
            cursorObj = Instantiate(Resources.Load("prefabs/Common/LWFAnimeObject")) as GameObject;
            switch (anchor) {
                case ANCHOR_POS.UP:
                    cursorObj.transform.parent = anchorUp.transform;
                    break;

                case ANCHOR_POS.CENTER:
                    cursorObj.transform.parent = farm;
                    break;

                case ANCHOR_POS.BOTTOM:
                    cursorObj.transform.parent = anchorBottom.transform;
                    break;
            }

            string path = string.Empty;
            string name = string.Empty;
            float offsetX = 0f;
            float offsetY = 0f;
            switch (type) {
                case CURSOR_TYPE.TOUCH:
                    path = "LWFAnimations/cursor1.lwfdata/cursor1";
                    name = "LWFAnimations/cursor1.lwfdata/";
                    offsetX = 55f;
                    offsetY = 15f;
                    break;

                case CURSOR_TYPE.SCROLL:
                    path = "LWFAnimations/cursor2.lwfdata/cursor2";
                    name = "LWFAnimations/cursor2.lwfdata/";
                    offsetX = 55f;
                    offsetY = 15f;
                    break;
            }

            LWFAnime anime = cursorObj.GetComponent<LWFAnime>();
            anime.startAnimation(path, name);
            anime.setOffset(offsetX, offsetY);
        }

        // z is fixed at -200 and the scale is reset to 1 on every call. rot is the z rotation in
        // degrees.
        cursorObj.transform.localPosition = new Vector3(x, y, -200f);
        cursorObj.transform.localEulerAngles = new Vector3(0f, 0f, rot);
        cursorObj.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    /// <summary>
    /// Does nothing when no cursor exists, so steps can call it without checking.
    /// </summary>
    private void clearCursor() {
        if (cursorObj != null) {
            Destroy(cursorObj);
            cursorObj = null;
        }
    }

    /// <summary>
    /// The default parent is anchorUp as it is at call time, which steps 106 and 114 change.
    /// </summary>
    private void setComment(string[] strList, Vector3 pos, string character, Transform parent = null) {
        if (parent == null) {
            parent = anchorUp.transform;
        }

        // Comment.start receives pos.z, and the full pos is then applied as the local position.
        commentObj = Comment.start(parent.gameObject, pos.z, strList, character, true);
        commentObj.transform.localPosition = pos;

        comment = commentObj.GetComponent<Comment>();
        // Routes completion to callBackNext, which advances step; the wait steps after each
        // comment depend on this.
        comment.setCallBack(this.gameObject, "callBackNext");
        comment.setWaitMode(Comment.WAIT_MODE.WINDOW);
        comment.clearBackGround();
    }

    /// <summary>
    /// Does nothing when no comment is shown.
    /// </summary>
    private void clearComment() {
        if (commentObj != null) {
            Destroy(commentObj);
            commentObj = null;
            comment = null;
        }
    }

    /// <summary>
    /// Handler for the reset response. It defers the farm update to the next Update through
    /// farmUpdateFlag.
    /// </summary>
    private void callBackFunc(HttpConnectionScriptBase script) {
        farmUpdateFlag = true;
    }

    /// <summary>
    /// Shared by every save step. It increments rather than assigns, so the step must still be at
    /// the wait value the save step left when the response arrives. Example: 327 saves 328 and
    /// waits at 328, and the response moves step to 329.
    /// </summary>
    private void callBackSaveStepFunc(HttpConnectionScriptBase script) {
        step++;
    }

    /// <summary>
    /// Named in each reward dialog's parameters. Each call advances one reward wait step.
    /// </summary>
    private void itemReceiveFunc() {
        step++;
    }

    /// <summary>
    /// Starts a looping WAVE effect under the chosen anchor and keeps only its handle. In most
    /// calls goal is three times start; for example, 11.5625 × 3 = 34.6875.
    /// </summary>
    private void startEffect(Vector3 pos, Vector3 start, Vector3 goal, float time, ANCHOR_POS anchor = ANCHOR_POS.BOTTOM) {
        Transform parent = null;
        switch (anchor) {
            case ANCHOR_POS.UP:
                parent = anchorUp.transform;
                break;

            case ANCHOR_POS.CENTER:
                parent = farm;
                break;

            case ANCHOR_POS.BOTTOM:
                parent = anchorBottom.transform;
                break;
        }
        
        effectItem = EffectManager.Instance.startEffect(EffectManager.TYPE.WAVE, pos, start, goal, time, parent, EffectManager.MODE.LOOP);
    }

    /// <summary>
    /// Does nothing when no effect is tracked, so steps can call it without checking.
    /// </summary>
    private void clearEffect() {
        if (effectItem != null) {
            effectItem.stopEffect();
            effectItem = null;
        }
    }

    /// <summary>
    /// retCode is not read. It stores the entered name, rewrites the name bar as sex string + age +
    /// localized suffix + name, removes the input prefab and moves step from 9 to 10.
    /// </summary>
    private void inputCallBack(int retCode) {
        BornInput bornInput = inputObj.GetComponent<BornInput>();
        horseName = bornInput.getInputName();
        GameObject nameBarObj = anchorBottom.transform.FindChild("FarmStatusFarm/CommonHorseNameBar(Clone)/Label(Name)").gameObject;
        UILabel label = nameBarObj.GetComponent<UILabel>();
        int age = UtilityProject.getHorseAge(horseAge, DataManager.Instance.calender.date); //年齢計算にはdataを使用する
        label.text = horseName;
        // This replaces the plain name set on the line above. Example: horseSex 0 puts
        // UtilityProject.SexString[0] first, followed by the age computed from the current date.
        label.text = string.Empty + UtilityProject.SexString[horseSex] + age + Localiz.str[212] + horseName;

        Destroy(inputObj);
        inputObj = null;

        step++;
    }
}
