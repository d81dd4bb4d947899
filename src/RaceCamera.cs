using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RaceCamera : MonoBehaviour
{
    public const int TARGET_NONE = -1;
    public const int TARGET_COMMENTARY = 0;
    public const int TARGET_LEADING = 1;
    public const int TARGET_PLAYER = 2;
    public const int TARGET_CONTROLS = 3;

    private const int BUTTON_TYPE_SWITCH = 0;
    private const int BUTTON_TYPE_MIRROR = 1;

    private const int MAX_SWITCH_INCREMENT = 4;
    private const int MAX_MIRROR_INCREMENT = 1;

    private const float COMMENTARY_LEADING = -1;
    private const float COMMENTARY_LOSING = -2;

    private const int VIEW_AUTO = 0;
    private const int VIEW_FMM = 1;
    private const int VIEW_SMM = 2;
    private const int VIEW_FFH = 3;
    private const int VIEW_JOCKEY = 4;

    private const int WAIT_UNTIL_ENABLED = 3;
    private const int PHASE_REPLAY = 1;
    private const int TWEEN_SPEED = 100;

    private const int PLAYER_SCRL_INDEX = 0;
    private const int FIRST_RUNNER_SCRL_INDEX = 1;
    private const int LAST_RUNNER_SCRL_INDEX = 2;

    private bool _isActive = false;

    // Settings for replay cameraw withing SkinningMoviePlay
    private Hashtable _replayCameraSettings;
    // Settings for skipping the replay camera alltogether (preRaceReplay)
    private Hashtable _skipCameraSettings;
    // Settings for oversea
    private bool _overseaFlag;

    public int targetType = TARGET_LEADING;         // Target type to display
    public int _commentaryIndex = TARGET_NONE;      // Index of the horse whilst TARGET_COMMENTARY
    public bool ignoreCommentary = true;            // Whether to look at Commentary target
    public RaceHorse leadingHorse = null;           // Reference to the leading horse
    public RaceHorse losingHorse = null;            // Reference to the losing horse
    public int playerHorseNumber = -1;              // The number for the player's horse
    public Transform previousLeader = null;         // Reference to the previous leading horse
    public bool didSkipAfterGoal;
    public Vector3 skipCamJumpPoint = Vector3.one;      // Catch the lead horse when calling activateSkipCamera()

    private bool autoMode = true;                   // Are we using an auto preset camera?
    private bool isEnabled;                         // Misc check to see if camera should be updating renders
    public int targetIndex = TARGET_LEADING;        // Index of the horse to point camera at
    private int switchSpriteIndex = 1;
    private RaceHorse[] horses;
    private int prevCommentaryIndex = TARGET_NONE;  // Cache the index of the last horse we looked at
    private SuperCamera superCamera;
    private Camera nakedCamera;
    private GameObject focusSelector;
    private GameObject transparentCover;
    private UIPickerHorizontal focusPicker;
    private GameObject buttonSwitch;
    private GameObject buttonMirror;
    private GameObject playerIcon;

    // When mirror view is active
    private bool mirrorMode;

    // Index of the current camera preset
    private int viewIndex;

    // Variables which are defined in SuperCamera.stickyorbit that denote angle of the camera to normal and mirror states
    // Currently they will be exact opposites
    private float normalOrbit;
    private float mirrorOrbit;

    // Hashtables storing values for tween
    private Hashtable tweenZoomData;
    private Hashtable tweenDistanceData;
    private Hashtable tweenHeightData;

    private RaceManager raceManager;                    // Reference to the RaceManager
    private Hashtable autoSettingsBackup;               // Backup of camera settings in case it is needed
    private int mirrorSpriteIndex = 0;                  // Index pointing to the sprite name for the mirror toggle button
    private bool firstSensorHit = false;                // Whether we've hit the first sensor yet
    private int phase;                                  // Which phase of the camera are we in? Currently used for PHASE_REPLAY
    private RaceCameraAssist cameraAssist;              // Manager for zoom controls
    private RaceSensor sensor;                          // Gameobject required for sensor racecamera movements
    private GameObject gate;                            // Gameobject used to catch frame update of loaded race
    private bool raceEnded = false;                     // Actions to perform at end of race
    private bool stickyAuto = false;                    // Whether to continue staying on same target throughout entire race
    private bool updateMirror = false;

    void Awake()
    {
        // Add instance of the RaceCameraAssist
        cameraAssist = gameObject.AddComponent<RaceCameraAssist>();

        // Save references to SuperCamera and Camera components
        superCamera = gameObject.GetComponent<SuperCamera>();
        nakedCamera = gameObject.GetComponent<Camera>();

        // Create a gameobject that will hold the RaceSensor script
        GameObject g = new GameObject();
        g.name = "sensor";
        sensor = g.AddComponent<RaceSensor>();
    }

    void Start()
    {
		if (GameObject.Find ("horses") != null) {
			raceManager = GameObject.Find ("horses").GetComponent<RaceManager> ();
        
		}
        
        // raceManager is null if no "horses" object exists, and this line then throws.
        playerHorseNumber = raceManager.playerHorseNumber;

        // Load the UI controls to allow user to manipulate camera
        insertCameraControlsUI(); 

        // Disable them until the delay on the camera is finished delay to hide chaotic initial values
        enableCameraControlsUI(false);

        // Reference all the horses that are racing
        linkCameraToHorses();

        // Set some initial values
        nakedCamera.nearClipPlane = 0.1f;
        superCamera.ncp = 4.0f;
        superCamera.fcp = 3000;

        // Delay the camera start to stop initial jerky movements
        StartCoroutine("enableCamera");
    }

    void LateUpdate()
    {
        if (playerHorseNumber == -1 && playerIcon != null) {
            playerIcon.gameObject.SetActive(false);
        } else if (playerHorseNumber != -1 && playerIcon != null) {
            playerIcon.gameObject.SetActive(true);
            updatePlayerIcon(playerHorseNumber);
        }

        // The following sections catch the first frame of async load so that we hook onto the right child
        if (SceneManager.Instance.hasLayerNowLoading()) {
            if (gate != null) {
                if (gate.transform.GetChild(0) != null) {
                    superCamera.gameObject.transform.LookAt(gate.transform.GetChild(0));
                }
            } else {
                gate = GameObject.Find("gate");
            }
        }

        // Only run when camera has completed its fade-in
        if (isEnabled) {

            updateWinningAndLoosing();

            // Commentary only steers the camera in auto mode, so a manually chosen preset is never
            // overridden.
            if (autoMode && !ignoreCommentary) {
                superCamera.snapToView = false;
                updateCommentaryHorseInFocus();
            }

            updateTween();
        }

        updateProjection();

        // In auto mode the zoom is driven by cameraAssist every frame, which overrides any zoom
        // set elsewhere.
        if (autoMode) {
            superCamera.zoom = cameraAssist.zoom;
        }

        switch(targetType) {
            case -1:
                ignoreCommentary = true;
                superCamera.targetObject = null;
                break;
            case TARGET_COMMENTARY: {
                ignoreCommentary = false;
                break;
            } case TARGET_LEADING: {
                ignoreCommentary = true;
                lookAtLeadingHorse();
                break;
            } case TARGET_PLAYER: {
                // prevent commentary from changing manually set target
                ignoreCommentary = true;
                superCamera.staticLookSpeed = true;
                superCamera.lookSpeed = 1;

                if (playerHorseNumber == -1) {
                    superCamera.targetObject = horses[0].modelHorse.transform;
                } else {
                    superCamera.targetObject = horses[playerHorseNumber].modelHorse.transform;
                }

                cameraAssist.targetObject = superCamera.targetObject;
                break;
            } case TARGET_CONTROLS: {
                    // Under the controls, only the leader target is re-evaluated each frame, so
                    // the camera follows leader changes. Other targets stay fixed.
                    if (targetIndex == TARGET_LEADING) {
                        
                        // this updates the camera target when a horse takes the lead
                        if (!updateMirror) {
                        // when not in auto this updates the target when a horse takes the lead
                        ignoreCommentary = true;
                        superCamera.snapToView = false;
                        if (!mirrorMode) {
                            superCamera.orbitFromDegree(normalOrbit);
                        } else {
                            superCamera.orbitFromDegree(mirrorOrbit);
                        }

                            updateHorseInFocus();
                        } else {
                            updateMirror = false;
                        }
                    }
                break;
            }
        }
    }

    /**
     * Delay camera accuracy calculations until after NGUI tweening has occurred
     */
    private IEnumerator enableCamera()
    {
        // Waits 3 seconds before enabling tracking and the switch button, so that start-up camera
        // jumps are not shown.
        yield return new WaitForSeconds(3);
        superCamera.snapToView = false;
        superCamera.strictMode = false;
        superCamera.stateReached = true;

        // leadingHorse must be assigned by this point, because it is dereferenced without a null
        // check.
        if (targetIndex == TARGET_LEADING || targetType == TARGET_LEADING) {
            superCamera.targetObject = leadingHorse.modelHorse.transform;
        }

        isEnabled = true;

        if (buttonSwitch != null) {
            buttonSwitch.GetComponent<UIButton>().isEnabled = true;
        }
    }

    /**
     * Updates superCamera.targetObject for TARGET_LEADING, TARGET_LOSING, other horse or models and
     * sets flags on cameraAssist for horse positions
     */
    private void updateHorseInFocus()
    {
        if (superCamera != null) {
            // targetIndex follows the picker value. 0 is the player's horse (horse 0 when there is
            // none), 1 the leader, 2 the losing horse, and 3 and above horse targetIndex - 3.
            if (targetIndex == 0) { // if target index is default
                if (playerHorseNumber == -1) {
                    superCamera.targetObject = horses [0].modelHorse.transform;
                } else {
                    superCamera.targetObject = horses [playerHorseNumber].modelHorse.transform;
                }
            } else if (targetIndex == TARGET_LEADING) { // if target index is the leading horse
                if (autoMode && superCamera.stickToObject) {
                    stickyAuto = true;
                    superCamera.stateReached = false;
                }

                if (viewIndex == VIEW_AUTO) {
                    superCamera.autFlg = true;
                } else {
                    superCamera.autFlg = false;
                }

                superCamera.targetObject = leadingHorse.modelHorse.transform;
            } else if (targetIndex == 2) { // if target is the losing horse
                if (losingHorse == null) { return; }
                if (autoMode) {
                    superCamera.targetObject = losingHorse.modelHorse.transform;
                } else {
                    superCamera.forcedTargetObject = losingHorse.modelHorse.transform;
                }
            } else { // if target is another horse
                if (autoMode) {
                    // In auto mode, another horse is followed by parenting the camera to it
                    // without changing targetObject.
                    superCamera.transform.parent = horses [targetIndex - 3].modelHorse.transform;
                } else {
                    superCamera.forcedTargetObject = horses [targetIndex - 3].modelHorse.transform;
                }
            }
                
            // Manual presets and sticky auto keep the camera parented to the target, so it moves
            // with the horse.
            if (!autoMode || stickyAuto) {
                superCamera.transform.parent = superCamera.targetObject.transform;
            }
        }
    }

    /**
     * Update the target while xCommentaryswitch is enabled (i.e. TARGET_COMMENTARY)
     */
    private void updateCommentaryHorseInFocus()
    {
        if (leadingHorse == null) return;
        if (!ignoreCommentary){
            // TARGET_NONE shares the value -1 with COMMENTARY_LEADING, so an index of -1 falls
            // back to the leading horse.
            if (commentaryIndex == TARGET_NONE 
                && superCamera.targetObject != leadingHorse.modelHorse.transform) {
                superCamera.targetObject = leadingHorse.modelHorse.transform;
            }

            if (commentaryIndex != TARGET_NONE && commentaryIndex != COMMENTARY_LOSING) {
                if (commentaryIndex <= RaceUtility.HORSE_AMOUNT - 1
                    && commentaryIndex >= COMMENTARY_LOSING
                    && superCamera.targetObject != horses[commentaryIndex].modelHorse.transform) {
                    superCamera.targetObject = horses[commentaryIndex].modelHorse.transform;
                } else if (commentaryIndex > RaceUtility.HORSE_AMOUNT - 1 || commentaryIndex < COMMENTARY_LEADING) {
                    Debug.LogWarning("(RaceCamera) invalid commentaryIndex (value:"
                                     + commentaryIndex
                                     + "). Provide a number between 0 and " + (RaceUtility.HORSE_AMOUNT - 1) + "");
                }
            }

            // The picker is only moved when the index changes, so the user's scroll position is
            // not overwritten every frame.
            if (commentaryIndex <= RaceUtility.HORSE_AMOUNT + 1 && commentaryIndex >= COMMENTARY_LOSING
                && commentaryIndex != prevCommentaryIndex) {
                if (commentaryIndex == TARGET_NONE) {
                    if (focusPicker != null) {
                        focusPicker.magicScroll = FIRST_RUNNER_SCRL_INDEX;
                    }
                } else if (commentaryIndex == COMMENTARY_LOSING) {
                    if (focusPicker != null) {
                        focusPicker.magicScroll = LAST_RUNNER_SCRL_INDEX;
                    }
                } else {
                    if (focusPicker != null) {
                        // The offset of 3 places horse n after the player, first-runner and
                        // last-runner entries on the picker.
                        focusPicker.magicScroll = commentaryIndex + 3;
                    }
                }

                prevCommentaryIndex = commentaryIndex;
            }
        }
    }

    /**
     * Event handler for when user changes the camera focus using the scroll bar 
     */
    private void onScrollChange()
    {
        // Picker values use the same numbering as targetIndex in updateHorseInFocus.
        targetIndex = focusPicker.value;

        if (!autoMode && superCamera != null) {
            superCamera.snapToView = false;
            superCamera.orbitFromDegree(mirrorOrbit);
        }

        updateHorseInFocus();
    }

    /**
     * Event handler for when user interactives with camera controls
     */ 
    private void onControlInteraction(object obj)
    {
        if (obj != null && !raceEnded) { // check the race is not ended to prevent switch being interacted with
            Transform spr = (obj as GameObject).transform.GetChild(0);

            if (spr != null) {
                switch((obj as GameObject).name) { // check which control was interacted with
                    case "ButtonSwitch":
                        swapButtonTexture(spr, BUTTON_TYPE_SWITCH);
                        break;
                    case "ButtonMirror":
                        swapButtonTexture(spr, BUTTON_TYPE_MIRROR);
                        break;
                }
            } else {
                Debug.Log("(RaceCamera) Passed 'obj' was null");
            }
        }
    }

    /**
     * Helper function to manage the mirror button and scroll bar
     */ 
    private void enableCameraControlsUI(bool isEnabled)
    {
        if (buttonMirror != null) {
            UIButton temp = buttonMirror.GetComponent<UIButton>();

            // disable UI elements
            if (temp != null) {
                buttonMirror.GetComponent<UIButton>().isEnabled = isEnabled;
            }
            
            if (focusPicker != null) {
                focusSelector.GetComponent<UIPickerHorizontal>().isEnabled = isEnabled; // scroll bar
                transparentCover.SetActive(!isEnabled); // tint is used to indicate disabled - scroll
            }
        } else {
            Debug.Log("(RaceCamera) ButtonMirror was null");
        }
    }

    /**
     * Switched which camera preset is being used by interaction with ButtonSwitch
     */
    private void swapButtonTexture(Transform obj, int type)
    {
        // this is used as a safeguard, since autoMode is not toggled until later in code
        if (autoMode && type == BUTTON_TYPE_MIRROR) { return; }
        
        UISprite sprite = obj.GetComponent<UISprite>();

        switch(type) {
            case BUTTON_TYPE_SWITCH:
                // switchSpriteIndex cycles 1 through 4 and then 0. Index 0 shows the auto sprite
                // and traverseView then selects VIEW_AUTO, because viewIndex is read from this
                // same index before it is advanced.
                if (switchSpriteIndex == 0) {
                    sprite.spriteName = "cameraControlsButtonAuto";
                    traverseView();

                    if (focusPicker != null) {
                        focusPicker.isMagicEnabled = true;
                    }
                } else {
                    sprite.spriteName = "cameraControlsButtonSwitch0" + switchSpriteIndex;
                    traverseView();

                    if (focusPicker != null) {
                        focusPicker.isMagicEnabled = false;
                    }
                }

                // The advance happens after traverseView, so the view chosen is the one named by
                // the sprite just shown.
                switchSpriteIndex++;

                if (switchSpriteIndex > MAX_SWITCH_INCREMENT) {
                    switchSpriteIndex = 0;
                }

                break;
            case BUTTON_TYPE_MIRROR:
                superCamera.strictMode = true;

                // mirrorSpriteIndex alternates between 0 and 1. The sprite only shows the state,
                // while mirrorView flips the orbit itself.
                mirrorSpriteIndex++;

                if (mirrorSpriteIndex > MAX_MIRROR_INCREMENT) {
                    mirrorSpriteIndex = 0;
                    sprite.spriteName = "cameraControlsButtonLeft";
                } else {
                    sprite.spriteName = "cameraControlsButtonRight";
                }

                mirrorView();
                break;
        }
    }

    /**
     * Toggle method for auto-preset cameras
     */ 
    public void automaticView()
    {
        if (superCamera != null) {
            superCamera.transform.parent = null;
            superCamera.strictMode = false;
            superCamera.allowLookOffsetY = true;
            autoMode = true;

            superCamera.stillCamera();
            superCamera.stickToObject = false;
            superCamera.snapToView = false;

            // Update camera to default position and rotation
            if (autoSettingsBackup != null) {
                updateAutoCamera(autoSettingsBackup);
            }

            if (!ignoreCommentary) {
                if (commentaryIndex == TARGET_NONE) {
                    focusPicker.magicScroll = FIRST_RUNNER_SCRL_INDEX;
                } else if (commentaryIndex == COMMENTARY_LOSING) {
                    focusPicker.magicScroll = RaceUtility.HORSE_AMOUNT + FIRST_RUNNER_SCRL_INDEX;
                } else {
                    focusPicker.magicScroll = commentaryIndex;
                }
            } else {
                focusPicker.magicScroll = FIRST_RUNNER_SCRL_INDEX;
            }
        } else {
            Debug.LogWarning("(RaceCamera) SuperCamera was null");
        }

        enableCameraControlsUI(false);
    }

    /**
     * Toggle method for non-auto preset cameras
     */ 
    private void traverseView()
    {
        if (superCamera != null) {
            // Clears any running zoom and distance tween so that it cannot overwrite the new
            // preset. tweenHeightData is only cleared for the jockey view.
            tweenZoomData = tweenDistanceData = null;
            autoMode = false;

            superCamera.stillCamera();
            enableCameraControlsUI(true);

            superCamera.strictMode = true;
            superCamera.staticLookSpeed = false;
            superCamera.lookSpeed = 0.004f;

            // viewIndex comes from switchSpriteIndex, so the order of the VIEW_ constants must
            // match the sprite cycle.
            viewIndex = switchSpriteIndex;
            targetType = TARGET_CONTROLS;

            switch(viewIndex) {
                case VIEW_AUTO:
                    automaticView();
                    break;
                case VIEW_FMM:
                    updateCameraView(8f, 3f, -90f, 90f, 60, 1, false);
                    focusPicker.magicScroll = FIRST_RUNNER_SCRL_INDEX;
                    break;
                case VIEW_SMM:
                    updateCameraView(15f, 5f, -15f, 15f, 50, 1, false);
                    break;
                case VIEW_FFH:
                    updateCameraView(6f, 3f, -15f, 15f, 45, 1, true);
                    break;
                case VIEW_JOCKEY:
                    updateCameraView(2.2f, 2.3f, 180f, 180f, 45f, 2, false);
                    tweenHeightData = null;
                    break;
            }
        } else {
            Debug.LogWarning("(RaceCamera) SuperCamera was null");
        }

        // disable mirror button for auto preset ones
        UIButton temp = buttonMirror.GetComponent<UIButton>();

        if (temp != null) {
            // The jockey and auto views have no mirrored angle, so the mirror button is disabled
            // for them.
            if (viewIndex == VIEW_JOCKEY || viewIndex == VIEW_AUTO) {
                buttonMirror.GetComponent<UIButton>().isEnabled = false;
            } else {
                buttonMirror.GetComponent<UIButton>().isEnabled = true;
            }
        }
    }

    /**
     * Toggle method to mirror non-auto preset cameras
     */ 
    private void mirrorView()
    {
        if (superCamera != null) {
            // Pressing mirror in auto mode switches to a preset view first; switchSpriteIndex = 2
            // keeps the Switch cycle in step with that choice.
            if (autoMode) {
                traverseView();
                switchSpriteIndex = 2;
                return;
            }

            // Every view except VIEW_FMM glides to the mirrored orbit. VIEW_FMM snaps to it and
            // sets updateMirror, so that LateUpdate skips one orbit reapplication.
            if (viewIndex != VIEW_FMM) {
                superCamera.stateReached = false;
                superCamera.snapToView = false;
                superCamera.persistentZoom = false;
            } else {
                superCamera.stillCamera();
                superCamera.stateReached = true;
                superCamera.snapToView = true;
                updateMirror = true;
            }

            // mirror orbit angle and update mirror mode flag
            if (superCamera.stickyOrbit == mirrorOrbit) {
                superCamera.stickyOrbit = normalOrbit;
                mirrorMode = false;
            } else {
                superCamera.stickyOrbit = mirrorOrbit;
                mirrorMode = true;
            }
        } else {
            Debug.LogWarning("(RaceCamera) SuperCamera was null");
        }
    }

    private void setCameraDefaults()
    {
        superCamera.scale = new Vector3(1, 1, 1);
    }

    private void determineMode()
    {
        if (mirrorMode) {
            superCamera.stickyOrbit = mirrorOrbit;
        } else {
            superCamera.stickyOrbit = normalOrbit;
        }
    }

    /**
     * Update a non-auto camera preset (non-jockey)
     */ 
    private void updateCameraView(float stickyDistance, float stickyHeight, 
                                  float normalOrbit, float mirrorOrbit, 
                                  float zoomLevel, float offsetY, bool tween)
    {
        // Non-auto presets attach the camera to the target at a fixed distance, height and orbit.
        // With tween = true, the move happens over TWEEN_SPEED frames instead.
        superCamera.stickToObject = true;
        superCamera.allowLookOffsetY = true;
        superCamera.allowLookOffsetX = false;
        superCamera.allowLookOffsetZ = false;
        superCamera.lookOffset.y = (float)offsetY;
        this.normalOrbit = (float)normalOrbit;
        this.mirrorOrbit = (float)mirrorOrbit;
        superCamera.staticLookSpeed = true;
        superCamera.lookSpeed = 0.1f;

        if (!tween) {
            superCamera.stickyDistance = (float)stickyDistance;
            superCamera.stickyHeight = (float)stickyHeight;
            superCamera.zoom = (float)zoomLevel;
        } else {
            tweenDistanceData = this.tween(TWEEN_SPEED, (float)superCamera.stickyDistance, (float)stickyDistance);
            tweenHeightData = this.tween(TWEEN_SPEED, (float)superCamera.stickyHeight, (float)stickyHeight);
            tweenZoomData = this.tween(TWEEN_SPEED, (float)superCamera.zoom, (float)zoomLevel);
        }

        determineMode();

        // The preset follows the horse currently chosen on the picker, so the focus is preserved
        // across view changes.
        targetIndex = focusPicker.value;
        updateHorseInFocus();
    }

    /**
     * Load the UI controls for the race camera via RESOURCES then linking the scroll event and buttons
     */
    private void insertCameraControlsUI()
    {
        // paths used to find SCRIPT only - LateUpdate - use of LateUpdate not ideal 
        GameObject layerRace = GameObject.Find("layerRaceRace(Clone)");

		if (layerRace != null) {
			// The controls prefab is created under the offline race layer or the online race
			// layer. In SceneMain it is placed under the RaceAllManager bottom anchor so that it
			// uses that clipping.
			GameObject tempObj = Instantiate (Resources.Load ("prefabs/race/cameras/cameraControls")) as GameObject;
            tempObj.name = "cameraControls";

			if (tempObj != null) {
                LayerRaceRace script = layerRace.GetComponent<LayerRaceRace>();

                // re-parent controls to use clipping of RaceAllManager 
                if (Application.loadedLevelName == "SceneMain") {                    
                    tempObj.transform.parent = script.raceAllManager.anchorBottomObj.transform;
                } else if (layerRace != null) {
                    tempObj.transform.parent = layerRace.transform;
                } else {
                    tempObj.transform.parent = null;
                    Debug.LogWarning("(RaceCamera) Cannot find layerRaceRace to place controls into.");
                }

                tempObj.transform.localScale = new Vector3(1, 1, 1);
                tempObj.transform.localPosition = new Vector3(0, 0, -10);      
			}
		} 

        GameObject layerOnlineRace = GameObject.Find("layerOnlineRaceSceneRace(Clone)");

        if (layerOnlineRace != null) {
            GameObject tempObj = Instantiate(Resources.Load("prefabs/race/cameras/cameraControls")) as GameObject;
            tempObj.name = "cameraControls";

            if (tempObj != null) {
                LayerOnlineRaceSceneRace script = layerOnlineRace.GetComponent<LayerOnlineRaceSceneRace>();

                // re-parent controls to use clipping of RaceAllManager 
                if (Application.loadedLevelName == "SceneMain") {                    
                    tempObj.transform.parent = script.raceAllManager.anchorBottomObj.transform;
                } else if (layerOnlineRace != null) {
                    tempObj.transform.parent = layerOnlineRace.transform;
                } else {
                    tempObj.transform.parent = null;
                    Debug.LogWarning("(RaceCamera) Cannot find layerOnlineRaceSceneRace to place controls into.");
                }

                tempObj.transform.localScale = new Vector3(1, 1, 1);
                tempObj.transform.localPosition = new Vector3(0, 0, -10);      
            }
        }

        // Find scrollbar for target selection along with its tint which disables interaction by user if auto-mode is active
        transparentCover = GameObject.Find("Sprite (cameraControlsScrollDisabledTint)");
        focusSelector = GameObject.Find("FocusSelector"); // non-null if we got here

        if (focusSelector != null) {
            focusPicker = focusSelector.GetComponent<UIPickerHorizontal>();

            // on change of scrollbar :: onScrollChange() below
            focusPicker.CHANGE_EVENT += new UIPickerHorizontal.EventHandler(onScrollChange);

            // Allow user to switch to selecting a target using the scrollbar
            focusPicker.isMagicEnabled = true;

            playerIcon = GameObject.Find("Sprite (icon_player)");

            if (playerIcon != null) {
                playerIcon.SetActive(false);
                if (playerHorseNumber != -1) {
                    updatePlayerIcon(playerHorseNumber);
                } else {
                    Debug.LogWarning("(RaceCamera) : 'playerHorseNumber' was -1 [hint:This is set in RaceAllManager]");
                }
            }

            updateSliderColours(focusSelector);
        } else {
            Debug.LogWarning("(RaceCamera) could not find focusSelector, but did find cameraControls prefab");
        }

        // Find buttons and set their target callback function to onControlInteraction() above
        UIButtonMessage xBtnSwitch = null;
        UIButtonMessage xBtnMirror = null;

        buttonSwitch = GameObject.Find("ButtonSwitch"); 
        if (buttonSwitch != null) {
            xBtnSwitch = buttonSwitch.GetComponent<UIButtonMessage>();
            xBtnSwitch.target = gameObject;
            xBtnSwitch.functionName = "onControlInteraction";
            // The switch stays disabled until enableCamera or a later sensor hit turns it on.
            buttonSwitch.GetComponent<UIButton>().isEnabled = false;
        }

        buttonMirror = GameObject.Find("ButtonMirror");
        if (buttonMirror != null) {
            xBtnMirror = buttonMirror.GetComponent<UIButtonMessage>();
            xBtnMirror.target = gameObject;
            xBtnMirror.functionName = "onControlInteraction";
        }
    }

    /**
     * Reference the horses that are loaded for this race to use to focus Camera
     */
    private void linkCameraToHorses()
    {
        GameObject horseHolder = GameObject.Find("horses");

        if (horseHolder != null) {
            // Assumes "horses" has at least HORSE_AMOUNT children, ordered by horse index. Fewer
            // children throws.
            horses = new RaceHorse[RaceUtility.HORSE_AMOUNT];

            for (int i = 0; i < RaceUtility.HORSE_AMOUNT; i++) {
                horses[i] = horseHolder.transform.GetChild(i).GetComponent<RaceHorse>();
            }

            if (horses[0] != null) {
                setCameraDefaults();
            }
        }
    }

    /// <summary>
    /// Tracks changes of the leading and losing horse reported by RaceManager and refocuses the
    /// camera when the user is following one of them.
    /// </summary>
    private void updateWinningAndLoosing()
    {
        if (raceManager != null) {
            // Leader tracking is suspended during the replay phase, so the replay settings keep
            // control of the target.
            if (phase != PHASE_REPLAY) {
                if (leadingHorse != raceManager.raceHorses.leadingHorse) {
                    if (targetIndex == TARGET_LEADING || targetType == TARGET_LEADING) {
                        // make sure user cannot interact with other non-auto presets
                        if (ignoreCommentary) {
                            // On the first change of leader the previous target is stored and the
                            // leader is swapped at once, with no distance threshold.
                            if (previousLeader == null) {
                                previousLeader = superCamera.targetObject;
                                superCamera.targetObject = leadingHorse.modelHorse.transform;
                                leadingHorse = raceManager.raceHorses.leadingHorse;
                                updateHorseInFocus();
                            } else {
                                RaceHorse newLeader = leadingHorse;
                                RaceHorse currentLeader = raceManager.raceHorses.leadingHorse;
                                float difference = Mathf.Abs(newLeader.distanceTravelled - currentLeader.distanceTravelled);

                                // A new leader is only followed once it is more than 0.2 ahead in
                                // distance travelled, which keeps the camera from flicking between
                                // horses that are level.
                                if (difference > 0.2f) {
                                    updateHorseInFocus();
                                    previousLeader = leadingHorse.modelHorse.transform;
                                    leadingHorse = raceManager.raceHorses.leadingHorse;
                                }
                            }
                        }
                    }
                }

                if (losingHorse != raceManager.raceHorses.losingHorse) {
                    losingHorse = raceManager.raceHorses.losingHorse;
                    if (targetIndex == 2 && ignoreCommentary) {
                        // make sure user cannot interact with other non-auto presets
                        updateHorseInFocus();
                    }
                }
            }
        }
    }

    /**
     * Update the values of the camera only used for AUTO presets using settingsObject hashtable passed
     * os via SkinningMoviePlay.cs from the API call in the game object model 
     */
    public void updateAutoCamera(Hashtable settingsObject, bool updatedBySensor = false)
    {
        leadingHorse = raceManager.raceHorses.leadingHorse;
        stickyAuto = false;

        if (viewIndex == VIEW_JOCKEY) {
            superCamera.lookOffset = new Vector3(0, 2, 0);
        } else {
            superCamera.lookOffset = new Vector3(0, 1, 0);
        }

        // The switch button is only enabled from the second call onward, so the first sensor hit
        // at the start of the race leaves it disabled.
        if (firstSensorHit && buttonSwitch != null) {
            buttonSwitch.GetComponent<UIButton>().isEnabled = true;
        }

        firstSensorHit = true;

        // Kept so that automaticView can restore the last auto preset when the user returns to
        // auto.
        autoSettingsBackup = settingsObject;

        int i;
        int num;

        if (autoMode) {
            superCamera.rotation = ((Vector3)settingsObject["rotation"]);
            superCamera.stopY = (float)settingsObject["endY"];

            if (!(bool)settingsObject["move"]) {
                superCamera.stickToObject = false;
                superCamera.transform.localPosition = (Vector3)settingsObject["position"];
            } else {
                superCamera.stickyDistance = (float)settingsObject["stickyDistance"];
                superCamera.stickyHeight = (float)settingsObject["stickyHeight"];
                superCamera.stickyOrbit = (float)settingsObject["stickyOrbit"];
                superCamera.stickToObject = true;
                superCamera.strictMode = true;
            }

            superCamera.staticLookSpeed = false;
            superCamera.lookSpeed = 0.004f;

            // The settings store the target as a float, so it is floored to an int before it is
            // used as a target type.
            targetType = (int)Mathf.Floor((float)settingsObject["target"]);

            if (!(bool)settingsObject["look"]) {
                superCamera.targetObject = null;
            } else if ((float)settingsObject["target"] == TARGET_COMMENTARY) {
                if (!(bool)settingsObject["move"]) {
                    ignoreCommentary = false;
                }

                // the commentaryIndex referencing is causing issues : looking away from race over if in auto mode
                switch(commentaryIndex) {
                    case (int)COMMENTARY_LOSING:
                        superCamera.transform.LookAt(losingHorse.modelHorse.transform);
                        break;
                    case (int)COMMENTARY_LEADING:
                        superCamera.transform.LookAt(leadingHorse.modelHorse.transform);
                        break;
                    default:
                        superCamera.transform.LookAt(horses[commentaryIndex].modelHorse.transform);
                        break;
                }

                superCamera.allowLookOffsetY = true;
                superCamera.allowLookOffsetX = true;
                superCamera.allowLookOffsetZ = true;
                superCamera.lookOffset = new Vector3((float)settingsObject["offsetX"], 
                                                     (float)settingsObject["offsetY"], 
                                                     (float)settingsObject["offsetZ"]);
            } else if ((float)settingsObject["target"] == TARGET_LEADING) {
                targetIndex = TARGET_LEADING;
                ignoreCommentary = true;

                if (leadingHorse != null) {
                    if (!SceneManager.Instance.hasLayerNowLoading()) {
                        superCamera.forcedTargetObject = leadingHorse.modelHorse.transform;
                    }

                    superCamera.transform.LookAt(superCamera.targetObject);

                    if (cameraAssist != null) {
                        cameraAssist.targetObject = leadingHorse.modelHorse.transform;
                    }
                }

                superCamera.allowLookOffsetY = true;
                superCamera.allowLookOffsetX = true;
                superCamera.allowLookOffsetZ = true;

                if (viewIndex != VIEW_JOCKEY) {
                    superCamera.lookOffset = new Vector3((float)settingsObject["offsetX"],
                                                         (float)settingsObject["offsetY"],
                                                         (float)settingsObject["offsetZ"]);
                } else {
                    superCamera.lookOffset = new Vector3(0, 2, 0);
                }
                
                superCamera.transform.LookAt(leadingHorse.modelHorse.transform);
            } else if ((float)settingsObject["target"] == TARGET_PLAYER) {
                if (playerHorseNumber == -1) {
                    superCamera.targetObject = horses[0].modelHorse.transform;
                } else {
                    superCamera.targetObject = horses[playerHorseNumber].modelHorse.transform;    
                }

                superCamera.allowLookOffsetY = true;
                superCamera.allowLookOffsetX = true;
                superCamera.allowLookOffsetZ = true;

                if (viewIndex != VIEW_JOCKEY) {
                    superCamera.lookOffset = new Vector3((float)settingsObject["offsetX"],
                                                         (float)settingsObject["offsetY"],
                                                         (float)settingsObject["offsetZ"]);
                } else {
                    superCamera.lookOffset = new Vector3(0, 2, 0);
                }

                superCamera.staticLookSpeed = true;
                superCamera.lookSpeed = 1;

                if (cameraAssist.persistentZoom) { cameraAssist.persistentZoom = true; }
            }
        }

        if (raceEnded) {
            targetType = TARGET_PLAYER;
        }

        if (cameraAssist != null) {
            if (updatedBySensor) {
                cameraAssist.resetValues();
            }

            // Overwrite ASAP to make sure camera zoom proper
            if ((autoMode && !cameraAssist.persistentZoom) || !autoMode) {
                if (updatedBySensor) {
                    cameraAssist.zoom = (float)settingsObject["start"];
                    cameraAssist.zoomValue = (float)settingsObject["start"];
                    cameraAssist.startZoom = (float)settingsObject["start"];
                }
            }

            // When autoZoom is off the sensor supplies a fixed zoom schedule. When it is on,
            // cameraAssist instead follows the target from the tripod position.
            if (!(bool)settingsObject["autoZoom"]) {
                if (updatedBySensor) {
                    cameraAssist.endZoom = (float)settingsObject["end"];
                    cameraAssist.zoomTime = (float)settingsObject["time"];
                    cameraAssist.zoomDelay = (float)settingsObject["delay"];

                    i = 0;
                    num = 0;

                    // Counts consecutive "set0", "set1" and so on until the first missing key, so
                    // a gap ends the list and any later sets are ignored.
                    while (null != (Hashtable)settingsObject["set" + num]) {
                        num++;
                    }

                    cameraAssist.zoomSets = new Vector3[num];

                    // Fills zoomSets with end, time and delay stored in x, y and z, in key order.
                    while (null != (Hashtable)settingsObject["set" + i]) {
                        cameraAssist.zoomSets[i] = new Vector3((float)((Hashtable)settingsObject["set" + i])["end"],
                                                               (float)((Hashtable)settingsObject["set" + i])["time"],
                                                               (float)((Hashtable)settingsObject["set" + i])["delay"]);

                        i++;
                    }
                }
            } else {
                // Used when ignoreCommentary is true only
                cameraAssist.targetObject = superCamera.targetObject;
                cameraAssist.tripodPosition = (Vector3)settingsObject["position"];
            }

            if (updatedBySensor) {
                cameraAssist.persistentZoom = (bool)settingsObject["autoZoom"];
            }

            if (autoMode) {
                superCamera.zoom = cameraAssist.zoom;
            }
        }
    }

    /**
     * Update some values if the sensor is hit but the zoom is non-persistent
     */
    public void updateMidstreamZoom(Hashtable settingsObject)
    {
        if (cameraAssist == null) {
            return;
        }

        if (cameraAssist.persistentZoom) {
            Debug.LogWarning("(RaceCamera.updateMidstreamZoom :: ignoring zoom sensor due to camera zoom persistance)");
            return;
        }

        if (settingsObject["end"] != null) {
            // Camera assist is resetting strangely
            cameraAssist.startZoom = superCamera.zoom;
            cameraAssist.endZoom = (float)settingsObject["end"];
            cameraAssist.zoomTime = (float)settingsObject["time"];
            cameraAssist.zoomDelay = (float)settingsObject["delay"];

            if (autoMode) {
                superCamera.zoom = cameraAssist.zoom;
            }
        }
    }

    public void activateSkipCamera()
    {
        if (skipCameraSettings != null) {
            isEnabled = true;
            autoSettingsBackup = skipCameraSettings;
            automaticView(); 

            // Tracks above id 12 take their zoom schedule from the skip settings. Lower ids keep a
            // persistent zoom instead.
            if (raceManager.raceData.raceData.racetrack_id > 12) {
                superCamera.persistentZoom = (bool)autoSettingsBackup["autoZoom"];
                cameraAssist.persistentZoom = (bool)autoSettingsBackup["autoZoom"];
                cameraAssist.endZoom = (float)autoSettingsBackup["end"];
                cameraAssist.delay = (float)autoSettingsBackup["delay"];
                cameraAssist.zoomTime = (float)autoSettingsBackup["time"];

            } else {
                superCamera.persistentZoom = true;
                cameraAssist.persistentZoom = true;
            }

            cameraAssist.zoom = (float)autoSettingsBackup["start"];
            cameraAssist.zoomValue = (float)autoSettingsBackup["start"];
            cameraAssist.startZoom = (float)autoSettingsBackup["start"];

            superCamera.snapToView = true;

            cameraAssist.tripodPosition = (Vector3)skipCameraSettings["position"];
            // originalDistance is measured from skipCamJumpPoint, so that point must be set before
            // this call for the zoom to scale correctly.
            cameraAssist.originalDistance = cameraAssist.objectDistanceFromCamera(skipCamJumpPoint);

            // Update the UI (finds the 'Background' child of ButtonSwitch, do not be alarmed if name is changed to Background2,etc.)
            // because NGUI will search propErlty for unique names
            UISprite temp = buttonSwitch.transform.FindChild("Background").GetComponent<UISprite>();

            temp.spriteName = "cameraControlsButtonAuto";
            // This is set to 1 after showing the auto sprite, so the next press of Switch moves to
            // the first non-auto view.
            switchSpriteIndex = 1;

            if (sensor != null) {
                sensor.gameObject.transform.localPosition = (Vector3)autoSettingsBackup["sensorPosition"];
                // Moving the sensor and pointing it at its last index keeps earlier track sensors
                // from firing after the skip.
                sensor.setIndexToLast();
            }

            leadingHorse = raceManager.raceHorses.leadingHorse;
            updateHorseInFocus();

            forceScrollLeading();
        } else {
            Debug.LogWarning("(RaceCamera) No skip camera settings found");
        }
    }

    /**
     * Define the settings used to skip the replay camera in SkinningMoviePlay.cs
     */
    public void activateReplayCamera()
    {
        if (replayCameraSettings != null) {
            // Initial values might get close to the loading screens or low poly, so define near clip pane separately
            phase = PHASE_REPLAY;
            superCamera.ncp = 0.1f;

            ignoreCommentary = true;
            superCamera.targetObject = null;
            cameraAssist.targetObject = null;

            automaticView();

            updateAutoCamera(replayCameraSettings, true);

            // This runs after updateAutoCamera, which may set targetType, so the replay always
            // ends up with no target.
            targetType = TARGET_NONE; // Ensures target is left undefined and prevents onlineRace crash
        } else {
            Debug.LogWarning("(RaceCamera) No replay camera settings found");
        }
    }

    public void raceEndedHandler()
    {
        if (viewIndex == VIEW_AUTO) {
            // Clear the target once the race is over
            targetType = TARGET_NONE;
        }

        enableCameraControlsUI(false);

        if (buttonSwitch != null) {
            buttonSwitch.GetComponent<UIButton>().isEnabled = false;
        }

        // Freezes the zoom at its current value so that no scheduled zoom continues after the
        // finish.
        cameraAssist.zoomValue = cameraAssist.startZoom = cameraAssist.endZoom = cameraAssist.zoom;
        cameraAssist.delay = 0;
        cameraAssist.persistentZoom = false;
        // Once raceEnded is set, button presses are ignored and later auto updates force
        // TARGET_PLAYER.
        raceEnded = true;

        Debug.Log("race ended");
    }

    /**
     * Adjust the camera clipping planes for longer distances
     */ 
    private void updateProjection()
    {
        // The near clip plane is widened when the target is far away and the zoom is narrow. The
        // replay phase always uses 0.1.
        if (phase != PHASE_REPLAY) {
            if (superCamera.zoom < 20) {
                float distFromCam = 0f;
                if (superCamera != null && superCamera.targetObject != null) {
                    distFromCam = Vector3.Distance(superCamera.targetObject.transform.position, superCamera.transform.position);
                }

                // Beyond 400 units the near plane moves to 200, which cuts nearby geometry from a
                // long-distance shot. An exact zoom of 20 leaves ncp unchanged.
                if (distFromCam > 400) {
                    superCamera.ncp = 200;
                } else {
                    // Overseas venues use a near plane of 10 instead of 15, and racetrack 19
                    // always uses 5.
                    superCamera.ncp = (!_overseaFlag ? 15 : 10);
                    switch (raceManager.raceData.raceData.racetrack_id) {
                        case 19:
                            superCamera.ncp = 5;
                            break;
                    }
                }
            } else if (superCamera.zoom > 20) {
                superCamera.ncp = 0.1f;
            }
        } else {
            superCamera.ncp = 0.1f;
        }
    }

    public void selfDestruct() 
    {
        GameObject tempSensor = GameObject.Find("sensor");

        if (tempSensor != null) { Destroy(tempSensor); }

        Destroy(cameraAssist);
        Destroy(this);
    }

    public void forceScrollLeading()
    {
        focusPicker.isMagicEnabled = true;
        focusPicker.magicScroll = TARGET_LEADING;
    }

    public void lookAtLeadingHorse()
    {
        if (leadingHorse != null && superCamera.targetObject != leadingHorse.modelHorse.transform) {
            superCamera.targetObject = leadingHorse.modelHorse.transform;
        }
    }

    /**
     * Tween for distance, height and zoom for non-auto camera
     */
    private Hashtable tween(int steps, float start, float end)
    {
        // Describes one linear tween that updateTween reads and advances; "valueIndex" is stored
        // as an int and is cast back as an int there.
        Hashtable obj = new Hashtable();
        obj["start"] = (float)start;
        obj["end"] = (float)end;
        obj["steps"] = (float)steps;
        obj["valueIndex"] = 0;
        obj["isItDone"] = false;
        obj["values"] = calculateValues(start, end, steps);

        return obj;

    }

    private float[] calculateValues(float b, float c, int d)
    {
        // Holds steps + 1 values so both the start and the end value are included; for example 100
        // steps from 8 to 6 gives 101 values ending exactly at 6.
        float[] array = new float[d + 1];
        for(int t = 0; t <= d; t++) {
            array[t] = (float)linear(t, b, c - b, d);
        }

        return array;
    }

    public float linear(float t, float b, float c, float d)
    {
        // Straight-line interpolation: c is the total change and d the step count, so t = 50, b =
        // 8, c = -2, d = 100 gives 7.
        return c * t / d + b;
    }

    private void updateTween()
    {
        if (tweenZoomData != null) {     
            // Each tween runs one step per frame until the index reaches the array length, so a
            // 100-step tween lasts 101 frames and then clears itself.
            if ((int)tweenZoomData["valueIndex"] == ((float[])tweenZoomData["values"]).Length) {
                tweenZoomData = null;
            } else {
                if (tweenZoomData != null) {
                    float[] v = (float[])tweenZoomData["values"];
                    superCamera.zoom = (float)v[(int)tweenZoomData["valueIndex"]];
                    tweenZoomData["valueIndex"] = (int)tweenZoomData["valueIndex"] + 1;
                }
            }
        }

        if (tweenDistanceData != null) {
            if ((int)tweenDistanceData["valueIndex"] == ((float[])tweenDistanceData["values"]).Length) {
                tweenDistanceData = null;
            } else {
                if (tweenDistanceData != null) {
                    float[] v = (float[])tweenDistanceData["values"];
                    superCamera.stickyDistance = (float)v[(int)tweenDistanceData["valueIndex"]];
                    tweenDistanceData["valueIndex"] = (int)tweenDistanceData["valueIndex"] + 1;
                }
            }
        }

        if (tweenHeightData != null) {     
            if ((int)tweenHeightData["valueIndex"] == ((float[])tweenHeightData["values"]).Length) {
                tweenHeightData = null;
            } else {
                if (tweenHeightData != null) {
                    float[] v = (float[])tweenHeightData["values"];
                    superCamera.stickyHeight = (float)v[(int)tweenHeightData["valueIndex"]];
                    tweenHeightData["valueIndex"] = (int)tweenHeightData["valueIndex"] + 1;
                }
            }
        }

    }

    /**
     * Show an icon in the UI representing the player for the race details
     */ 
    private void updatePlayerIcon(int index)
    {
        if (playerIcon != null) {

            // Icons are 62 units wide after three preset slots, so horse 0 sits at 186 and horse 2
            // at 310.
            float newPosition = (3 + index) * 62; // 3 is offset (fmm, smm, fhh) * 62 is the width of each icon

            playerIcon.transform.localPosition = new Vector3(
                newPosition,
                playerIcon.transform.localPosition.y,
                playerIcon.transform.localPosition.z);

            playerIcon.SetActive(true);
        }
    }

    /**
     * Update the tint colours of the camera scrollbar to the UI helmet color classes
     */
    private void updateSliderColours(GameObject focusSelector)
    {
        string[] colors = new string[RaceUtility.HORSE_AMOUNT];

        // Only picker sprites from index 5 up to HORSE_AMOUNT - 2 are recoloured. Names below 10
        // get a leading "0", so 5 becomes "Sprite (05)".
        for (int i = FIRST_RUNNER_SCRL_INDEX + 4; i < RaceUtility.HORSE_AMOUNT - 1; i++) {
            colors[i] = UtilityFunction.getHelmetColor(i, RaceUtility.HORSE_AMOUNT);

            Transform tempFind = null;
            UISprite tempSprite = null;

            string btnOffset = string.Empty;

            if (i < 10) {
                btnOffset = "0"; // if below ten then offset because there is no 0 prefix in name currently
            }

            tempFind = focusSelector.transform.FindChild("GameObject/GameObject/Sprite (" + btnOffset + i + ")");

            if (tempFind != null) {
                tempSprite = tempFind.GetComponent<UISprite>();

                if (tempSprite != null) {
                    tempSprite.spriteName = "cameraControls" + btnOffset + i
                        + char.ToUpper(colors[i][0]) + colors[i].Substring(1); // capitalise first letter
                }
            } else {
                Debug.LogWarning("could not find Sprite (" + btnOffset + i + ")");
            }
        }
    }

    /**
     * Index of the horse whilst TARGET_COMMENTARY
     */
    public int commentaryIndex
    {
        get
        {
            return _commentaryIndex;
        }

        set
        {
            _commentaryIndex = value;

            // Setting a commentary index in auto mode leaves strict mode, so the camera can turn
            // toward the new horse.
            if (autoMode) {
                superCamera.strictMode = false;
            }
        }
    }

    /** 
     * Set to be true when camera hasn't been yet assigned 
     */
    public bool isActive
    {
        get
        {
            return _isActive;
        }
        
        set
        {
            _isActive = value;
            
            // Each time isActive is set to true, another enableCamera delay is started.
            if (isActive) {
                StartCoroutine("enableCamera");
            }
        }
    }

    public Hashtable replayCameraSettings
    {
        get
        {
            return _replayCameraSettings;
        }
        
        set
        {
            _replayCameraSettings = value;
        }
    }

    public Hashtable skipCameraSettings
    {
        get
        {
            return _skipCameraSettings;
        }
        
        set
        {
            _skipCameraSettings = value;
        }
    }

   /**
     * Denotes whether the current venue is oversea or not
     * NOTE :: On initialisation currently not set from model for RaceAllManager so just updated on cam adjustments
     */
    public bool oversea
    {
        get
        {
            return _overseaFlag;
        }
        
        set
        {
            _overseaFlag = value;
        }
    }
}
