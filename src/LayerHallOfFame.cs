/*
 * Shows one horse's hall-of-fame record: it asks the server for the horse named in the
 * scene-change argument, fills the NGUI labels, sprites and race-history rows from the reply, and
 * colours the 3D model from the reply's marking codes. Start builds the stand, the horse model,
 * its animation clips, the camera rig and the UI hooks. A coroutine cross-fades a random clip
 * every five seconds. Update auto-orbits the camera, lets a drag on the horse orbit it by hand,
 * lets a drag on the info panel scroll the list with inertia, and maps the zoom slider onto camera
 * zoom and look height. OnDestroy releases the camera and removes the stand and horse it created.
 */
using UnityEngine;
using System.Collections;
using System;

public class LayerHallOfFame : MonoBehaviour
{
    private GameObject horse;
    private GameObject cameraObj;
    private Camera cameraScp;
    /// <summary>
    /// True while a press that began on the horse's collider is held; while set, Update drives the
    /// camera orbit from horizontal mouse movement.
    /// </summary>
    private bool isDown;
    private float downX;
    private float downY;
    private float diffX;
    /// <summary>
    /// Vertical distance from the press point to the current mouse position during a list drag; the
    /// scroll clamps in Update also overwrite it.
    /// </summary>
    private float diffY = 242f;
    /// <summary>
    /// Resting y of the scrollable list while it coasts after release; inertia is added to it each
    /// frame and it is resynced from the list on release.
    /// </summary>
    private float position = 314f;
    /// <summary>
    /// Orbit angle captured at the start of a horse drag; the drag offset is measured from it.
    /// </summary>
    private float lastRot;
    /// <summary>
    /// Base y of the list that a drag offset is subtracted from, kept in step with position while
    /// coasting so the next drag starts where the list rests.
    /// </summary>
    private float lastY;
    private GameObject scrollable;


    private GameObject clipping;
    private Camera camera2D;

    private string[] animationFileNames; //We'll use the filenames for calling the animation instead of names atm
    public string currentAnimationName = string.Empty;
    public int lastAnimationIndex;

    UISlider uiSlider;

    /// <summary>
    /// Gap kept below the clipping collider's height; the list's y is never allowed above that
    /// height minus this value.
    /// </summary>
    public float scrollLimit = 100f;

    SuperCamera superCamera;

    private bool scrollDown;
    /// <summary>
    /// Per-frame scroll velocity after release, taken from the last frame's mouse movement and
    /// multiplied by 0.9 every frame.
    /// </summary>
    private float inertia;
    private float difference;
    private float lastPoint;
    /// <summary>
    /// Lowest y the list may take; equal to the starting value of position, so the list starts at
    /// this bound.
    /// </summary>
    private float sclStartPoint = 314f;

    void Start()
    {
        // Only sends the request; the reply arrives through recieveHorseData, which fills the UI
        // and colours the horse.
        retrieveHorseData(); 
		
        camera2D = GameObject.Find("Camera(GUI)").GetComponent<Camera>();
        cameraObj = GameObject.Find("Camera(3D)");
        cameraScp = cameraObj.GetComponent<Camera>();

        cameraScp.fieldOfView = 63f;

        gameObject.transform.position = Vector3.zero;


        GameObject stand = (GameObject)Instantiate(Resources.Load("prefabs/hallOfFame/hallOfFameStand"));
        stand.name = "hallOfFameStand";
        stand.transform.parent = GameObject.Find("World").transform;
        stand.transform.position = Vector3.zero;
        stand.transform.localScale = Vector3.one;

        //Horse   
        horse = (GameObject)Instantiate(Resources.Load("prefabs/horses/horseBody"));
        horse.name = "horse";
        horse.transform.parent = GameObject.Find("World").transform;
        // Places the horse just above and in front of the stand's cameraFocus child, 0.1 up and
        // 0.2 forward in world units.
        horse.transform.position = new Vector3(stand.transform.FindChild("cameraFocus").transform.position.x, stand.transform.FindChild("cameraFocus").transform.position.y + 0.1f, stand.transform.FindChild("cameraFocus").transform.position.z + 0.2f);
        horse.transform.localScale = Vector3.one;

        string path = "animations/horse/horseBody/";

        //Animation from file
        animationFileNames = new string[9];

        // Index 0 is the standby clip; with lastAnimationIndex at its default of 0, playNext can
        // never choose it on the first pick.
        animationFileNames[0] = "horseBodyStandby"; //common file conflicts from winConditions with "horseStandby"
        animationFileNames[1] = "horseBodyKubiNobasi";
        animationFileNames[2] = "horseBodyKubiSukosi";
        animationFileNames[3] = "horseBodyTailHappy";
        animationFileNames[4] = "horseBodyTailWhip";
        animationFileNames[5] = "horseBodyMigiAsiAge";
        animationFileNames[6] = "horseBodyKusa";
        animationFileNames[7] = "horseBodyHidariMuki";
        animationFileNames[8] = "horseBodyKubiBuruburu";


        horse.AddComponent<AnimationHandler>();
        // Autoplay is turned off and the imported default clip is removed, so the model plays only
        // the clips registered below, and only once the timer coroutine starts them.
        horse.gameObject.animation.playAutomatically = false;
        horse.gameObject.animation.RemoveClip("Take 001");

		for(int i = 0; i < animationFileNames.Length; i++)
        {
            // Each clip is loaded from Resources under path and registered under its own file
            // name, which is the name playNext passes to CrossFade.
            AnimationClip clip = (AnimationClip)Resources.Load(path + animationFileNames[i]);
            AnimationEvent aEvent = new AnimationEvent();
            aEvent.messageOptions = SendMessageOptions.DontRequireReceiver;
            clip.AddEvent(aEvent);
            horse.gameObject.animation.AddClip(clip, animationFileNames[i]);
        }

        StartCoroutine("animationTimer"); //Starts timer for animation playback

        // The horse gets a collider named "horse" so the 3D-camera raycast in Update can tell when
        // a drag starts on it.
        BoxCollider col = horse.AddComponent<BoxCollider>();
        col.center = new Vector3(0f, 0.8f, 0f);
        col.size = new Vector3(4f, 2f, 4f);

        superCamera = cameraObj.GetComponent<SuperCamera>();

        superCamera.lookOffset = new Vector3(0f, -0.7f, 0f);
        superCamera.targetObject = stand.transform.FindChild("cameraFocus");
        superCamera.stickToObject = true;
        superCamera.strictMode = true;
        // This second assignment replaces the offset set above; Update also rewrites the y part
        // every frame from the zoom slider.
        superCamera.lookOffset = new Vector3(0f, -0.66f, 0f);
        superCamera.stickyHeight = 3.35f;
        superCamera.stickyDistance = 20f;
        superCamera.gameObject.transform.localPosition = new Vector3(0f, 5.57f, 0f);
        // This zoom lasts only until the first Update, which recomputes zoom from the slider; the
        // slider is set to 1 below, so the result is 16.
        superCamera.zoom = 25f;

        //Info
        GameObject info = (GameObject)Instantiate(Resources.Load("prefabs/hallOfFame/hallOfFameHorseInfo"));
        info.name = "hallOfFameHorseInfo";
        info.transform.parent = gameObject.transform;
        info.transform.localScale = Vector3.one;

        //UI
        GameObject zoomSlider = GameObject.Find("zoomSlider");
        zoomSlider.transform.localScale = Vector3.one;
        uiSlider = zoomSlider.transform.FindChild("Slider").GetComponent<UISlider>();
        uiSlider.sliderValue = 1f;

        UIButtonMessage backButton = GameObject.Find("Button (back)").GetComponent<UIButtonMessage>();
        backButton.target = gameObject;
        // The back button calls exitSceneHandler on this object by name.
        backButton.functionName = "exitSceneHandler";



        clipping = GameObject.Find("horseInfo");
        scrollable = GameObject.Find("scrollable"); //I can't use findObjectWithTag, the tag doesn't exist unless set in the inspector :(

        //Scrollable list
        NGUITools.AddWidgetCollider(clipping);

    }

    void Update()
    {
        // Runs every frame before the null guards: any HorseBase component on the horse is
        // destroyed as soon as it appears.
        if (horse.GetComponent<HorseBase>() != null)
        {
            Destroy(horse.GetComponent<HorseBase>());
        }

        // If any of these is missing, the rest of the frame is skipped, so the orbit, the
        // scrolling and the zoom all stop updating.
        if (clipping == null)
        {
            Debug.Log("null clipping");
            return;

        }
        if (scrollable == null)
        {
            Debug.Log("null scrollable");
            return;
        }
        if (cameraScp == null)
        {
            Debug.Log("Null cameraScript");
            return;
        }

        // Auto-orbit of 0.5 degrees per frame; during a horse drag the assignment below overwrites
        // it, so it does not add up while dragging.
        superCamera.stickyOrbit = superCamera.stickyOrbit + 0.5f;

        if (Input.GetMouseButtonDown(0))
        {
            // A single press is tested against both cameras: the GUI camera for the info panel and
            // the 3D camera for the horse, so one click can start either drag.
            Ray ray = camera2D.ScreenPointToRay(Input.mousePosition);
            Debug.DrawRay(ray.origin, ray.direction * 10f, Color.red);
            RaycastHit hit;
            if ((Physics.Raycast(ray, out hit)) && (hit.collider.gameObject.name == "horseInfo"))
            {
                scrollDown = true;
                // A new drag cancels any leftover glide.
                inertia = 0f;
                difference = 0f;
                downY = Input.mousePosition.y;
            }

            ray = cameraScp.ScreenPointToRay(Input.mousePosition);
            Debug.DrawRay(ray.origin, ray.direction * 10f, Color.yellow);
            if ((Physics.Raycast(ray, out hit)) && (hit.collider.gameObject.name == "horse"))
            {
                isDown = true;
                downX = Input.mousePosition.x;
                lastRot = superCamera.stickyOrbit;
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            isDown = false;
            lastRot = horse.transform.eulerAngles.y;
            if (scrollDown)
            {
                // The last frame's mouse delta becomes the glide speed, and position is synced to
                // where the drag left the list.
                inertia = difference;
                position = scrollable.transform.localPosition.y;
                scrollDown = false;
                lastY = scrollable.transform.localPosition.y;
            }
        }

        if (isDown)
        {
            // Example: press at x=300 and drag to x=250 gives diffX=50, so the orbit becomes
            // lastRot-50 degrees.
            diffX = downX - Input.mousePosition.x;
            superCamera.stickyOrbit = lastRot - diffX;
        }

        if (scrollDown)
        {
            diffY = downY - Input.mousePosition.y;
            // The list follows the mouse one-to-one: moving the mouse up 20 pixels raises the list
            // 20 units above lastY.
            scrollable.transform.localPosition = new Vector3(horse.transform.localPosition.x, lastY - diffY, horse.transform.localPosition.z);
            difference = Input.mousePosition.y - lastPoint;
            lastPoint = Input.mousePosition.y;
        }

        if (!scrollDown)
        {
            // The glide shrinks geometrically: a release speed of 10 adds 10, 9, 8.1, and so on,
            // about 100 units in total before it fades.
            position += inertia; //Not sure how efficient this is when it comes to performance, but really not a big deal
            lastY = position;
            inertia = inertia * 0.9f;
            scrollable.transform.localPosition = new Vector3(horse.transform.localPosition.x, position, horse.transform.localPosition.z);
        }

        // Lower clamp: the list is held at sclStartPoint, and the drag state is reset.
        if (scrollable.transform.localPosition.y < sclStartPoint)
        {
            scrollable.transform.localPosition = new Vector3(horse.transform.position.x, sclStartPoint, horse.transform.position.z);
            diffY = 0f;
            lastY = 0f;
        }

        // Upper clamp. Example: a clipping collider 600 high with scrollLimit 100 caps the list's
        // y at 500, and the drag base is pinned there as well.
        if (scrollable.transform.localPosition.y > clipping.GetComponent<BoxCollider>().size.y - scrollLimit)
        {
            lastY = (diffY = clipping.GetComponent<BoxCollider>().size.y - scrollLimit);
            scrollable.transform.localPosition = new Vector3(horse.transform.position.x, lastY, horse.transform.position.z);

        }


        // The slider value runs from 0 to 1. At 0, zoom is 28 and the look y is -0.66. At 1, zoom
        // is 16 and the look y is -0.06.
        float ramp = uiSlider.sliderValue;
        superCamera.zoom = 28f - (ramp * 12f);
        superCamera.lookOffset = new Vector3(superCamera.lookOffset.x, -0.66f + (ramp * 0.6f), superCamera.lookOffset.z);

    }

    void OnDestroy()
    {
        superCamera.stickToObject = false;
        // The stand and horse are found by the names given to them in Start.
        Destroy(cameraObj.GetComponent<BloomEffect>());
        Destroy(GameObject.Find("hallOfFameStand"));
        Destroy(GameObject.Find("horse"));

    }

    void playNext()
    {
        // Picks an index from 0 to 8 and redraws until it differs from the previous one, so a clip
        // never cross-fades into itself.
        int i = (int)Mathf.Floor(UnityEngine.Random.value * animationFileNames.Length);
        while (i == lastAnimationIndex) //dumb catch in case it randoms to the same animation, as to avoid the horse momentarily stopping if crossfading with it self.
        {
            i = (int)Mathf.Floor(UnityEngine.Random.value * animationFileNames.Length);
        }

        currentAnimationName = animationFileNames[(int)Mathf.Floor(i)];
        // Blends into the new clip over 2 seconds.
        horse.gameObject.animation.CrossFade(currentAnimationName, 2f);

        lastAnimationIndex = i;
    }

    IEnumerator animationTimer()
    {
        playNext();
        yield return new WaitForSeconds(5f);
        // Each run starts a fresh copy of the coroutine after its 5-second wait, which makes a
        // chain that runs until the component stops or is destroyed.
        StartCoroutine("animationTimer");
    }

    void assignTextures(GameObject horse, int bodyColour, int headMark, int legFR, int legFL, int legBR, int legBL)
    {
        // Textures are applied only when the loaded level is SceneMain; in any other level this
        // call does nothing.
        if (Application.loadedLevelName == "SceneMain")
        {
            HorseBase.STATUS status = new HorseBase.STATUS();

            HorseBase horseBase = HorseBase.setHorse(status, horse, "HorseBase");
            // A body colour of 0 is replaced by random values: colour 1 to 8 and each leg 0 to 2.
            // For example, Random.value 0.5 gives colour 5. The head mark keeps the value passed
            // in.
            if (bodyColour == 0)
            {
                bodyColour = (int)Mathf.Floor(1f + UnityEngine.Random.value * 8f);
                legFR = (int)Mathf.Floor(UnityEngine.Random.value * 3f);
                legFL = (int)Mathf.Floor(UnityEngine.Random.value * 3f);
                legBR = (int)Mathf.Floor(UnityEngine.Random.value * 3f);
                legBL = (int)Mathf.Floor(UnityEngine.Random.value * 3f);
                Debug.Log(horse.name + " DUMMY DATA: " + bodyColour + ", " + headMark + ", " + legFR + ", " + legFL + ", " + legBR + ", " + legBL);
            }
            horseBase.setMaterialNakedBody(bodyColour);
            horseBase.setMaterialNakedMark(headMark, legFR, legFL, legBR, legBL);

        }
    }

    /// <summary>
    /// Clones the template row once per race and stacks the copies 30 units apart, so the third row
    /// sits 60 below the template. The template is then destroyed. A null array returns before
    /// anything changes and leaves the template in place.
    /// </summary>
    void buildRaceHistory(System.Collections.Hashtable[] raceData)
    {
        if (raceData == null) { return; }

        GameObject obj = GameObject.Find("GameObject (listItem)");

        for (int i = 0; i < raceData.Length; i++)
        {
            GameObject _object = (GameObject)Instantiate(obj);
			_object.transform.parent = obj.transform.parent.transform;
			_object.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y - (i * 30), obj.transform.localPosition.z);
	        _object.transform.localScale = obj.transform.localScale;

	        // The ground code "1" picks one localized prefix and any other value picks the other;
	        // the distance is appended after it.
	        string type = ((string)raceData[i]["ground"] == "1") ? Localiz.str[363] : Localiz.str[364];
	        // NGUI colour markup: a rank of "1" is shown in red, every other rank in black.
	        string rank = ((string)raceData[i]["rank"] == "1") ? "[FF0000]" : "[000000]";
	
	        _object.transform.FindChild("Label (age)").GetComponent<UILabel>().text = (string)raceData[i]["age"];
	        _object.transform.FindChild("Label (month)").GetComponent<UILabel>().text = (string)raceData[i]["date"];
	        _object.transform.FindChild("Label (race)").GetComponent<UILabel>().text = (string)raceData[i]["name"];
	        _object.transform.FindChild("Label (rank)").GetComponent<UILabel>().text = rank + (string)raceData[i]["rank"] + Localiz.str[365];
	        _object.transform.FindChild("Label (type)").GetComponent<UILabel>().text = type + (string)raceData[i]["distance"];
	        _object.transform.FindChild("Label (jockey)").GetComponent<UILabel>().text = (string)raceData[i]["jockey_name"];
        }

        Destroy(obj);

        // The panel is looked up again and its collider re-added after the rows are added, because
        // that collider's height sets the upper scroll bound in Update.
        clipping = GameObject.Find("horseInfo");
        scrollable = GameObject.Find("scrollable"); //I can't use findObjectWithTag, the tag doesn't exist unless set in the inspector :(

        NGUITools.AddWidgetCollider(clipping);
    }


    /// <summary>
    /// Callback for the request sent by retrieveHorseData. It fills the name, stats and aptitude
    /// widgets, then colours the horse and builds the race history. Any numeric field that
    /// int.Parse cannot read throws and stops the rest of the fill.
    /// </summary>
    private void recieveHorseData(HttpConnectionScriptBase script)
    {
        HttpConnectionScriptHallOfFame scriptTmp = (HttpConnectionScriptHallOfFame)script;
        if (scriptTmp == null)
        {
            Debug.LogWarning("Data was null");
            return;
        }

        GameObject.Find("Label (horse_name)").GetComponent<UILabel>().text = (string)scriptTmp.horseData["name"];
        string gender = getSexString((string)scriptTmp.horseData["sex"]);
        // The display text comes from "hair_colour"; the texture code further down is read from
        // the separate key "hair_color".
        string hairColour = (string)scriptTmp.horseData["hair_colour"];

        string wins = intToJPNMoneyString(int.Parse((string)scriptTmp.horseData["reception_money"]));
        string earnings = intToJPNMoneyString(int.Parse((string)scriptTmp.horseData["all_money"]));
        GameObject.Find("Label (genderAndColour)").GetComponent<UILabel>().text = gender + " " + hairColour;
        GameObject.Find("Label (jockey)").GetComponent<UILabel>().text = Localiz.str[368] + scriptTmp.jockeyName;
        GameObject.Find("Label (wins)").GetComponent<UILabel>().text = Localiz.str[369] + (string)scriptTmp.horseData["race_count"] + Localiz.str[370] + (string)scriptTmp.horseData["race_win_count"] + Localiz.str[371];
        GameObject.Find("Label (earnings)").GetComponent<UILabel>().text = Localiz.str[372] + wins;
        GameObject.Find("Label (winnings)").GetComponent<UILabel>().text = Localiz.str[373] + earnings;

        //Loading Left/Right - Turf/Dirt
        string raceData = (string)scriptTmp.horseData["race_history_lr_td"];
        // The field is a bracketed, comma-separated list. At least 16 values are needed, read as
        // four groups of four for right turf, left turf, right dirt and left dirt.
        raceData = raceData.Replace("[", string.Empty);
        raceData = raceData.Replace("]", string.Empty);

        string[] result = raceData.Split(new char[] { ',' });


        GameObject.Find("Label (rightGrass)").GetComponent<UILabel>().text = Localiz.str[374] + singleToDouble(result[0]) + " " + singleToDouble(result[1]) + " " + singleToDouble(result[2]) + " " + singleToDouble(result[3]);
        GameObject.Find("Label (leftGrass)").GetComponent<UILabel>().text = Localiz.str[375] + singleToDouble(result[4]) + " " + singleToDouble(result[5]) + " " + singleToDouble(result[6]) + " " + singleToDouble(result[7]);
        GameObject.Find("Label (rightDirt)").GetComponent<UILabel>().text = Localiz.str[376] + singleToDouble(result[8]) + " " + singleToDouble(result[9]) + " " + singleToDouble(result[10]) + " " + singleToDouble(result[11]);
        GameObject.Find("Label (leftDirt)").GetComponent<UILabel>().text = Localiz.str[377] + singleToDouble(result[12]) + " " + singleToDouble(result[13]) + " " + singleToDouble(result[14]) + " " + singleToDouble(result[15]);


        //Loading race data - Distance+other
        GameObject.Find("Label (distance)").GetComponent<UILabel>().text = (string)scriptTmp.horseData["distance"];
        GameObject.Find("Label (growth)").GetComponent<UILabel>().text = (string)scriptTmp.horseData["growth"];
        GameObject.Find("Label (aptitude)").GetComponent<UILabel>().text = (string)scriptTmp.horseData["aptitude"];
        GameObject.Find("Label (style)").GetComponent<UILabel>().text = (string)scriptTmp.horseData["running_style"];

        updateRank(GameObject.Find("Sprite (speedRank)").GetComponent<UISprite>(), int.Parse((string)scriptTmp.horseData["speed"]));
        updateRank(GameObject.Find("Sprite (staminaRank)").GetComponent<UISprite>(), int.Parse((string)scriptTmp.horseData["stamina"]));
        updateRank(GameObject.Find("Sprite (accelerationRank)").GetComponent<UISprite>(), int.Parse((string)scriptTmp.horseData["accelerate"]));
        updateRank(GameObject.Find("Sprite (natureRank)").GetComponent<UISprite>(), int.Parse((string)scriptTmp.horseData["temperament"]));
        updateRank(GameObject.Find("Sprite (temperamentRank)").GetComponent<UISprite>(), int.Parse((string)scriptTmp.horseData["spirit"]));
        updateRank(GameObject.Find("Sprite (gateRank)").GetComponent<UISprite>(), int.Parse((string)scriptTmp.horseData["gate"]));

        updateMark(GameObject.Find("Sprite (tight-cornering)").GetComponent<UISprite>(), int.Parse((string)scriptTmp.horseData["small_turning_circle"]));
        updateMark(GameObject.Find("Sprite (clockwise-run)").GetComponent<UISprite>(), int.Parse((string)scriptTmp.horseData["clockwise"]));
        updateMark(GameObject.Find("Sprite (anti-clockwise-run)").GetComponent<UISprite>(), int.Parse((string)scriptTmp.horseData["anti_clockwise"]));
        updateMark(GameObject.Find("Sprite (bad-ground)").GetComponent<UISprite>(), int.Parse((string)scriptTmp.horseData["bad_track"]));
        updateMark(GameObject.Find("Sprite (slope)").GetComponent<UISprite>(), int.Parse((string)scriptTmp.horseData["slope"]));

        // The leg values are passed to assignTextures in the order front-right, front-left,
        // back-right, back-left, which matches its parameters.
        int hairColour2 = int.Parse((string)scriptTmp.horseData["hair_color"]);
        int headMark = int.Parse((string)scriptTmp.horseData["head_whitespot"]);
        int legFL = int.Parse((string)scriptTmp.horseData["leg_whitespot_fl"]);
        int legFR = int.Parse((string)scriptTmp.horseData["leg_whitespot_fr"]);
        int legBL = int.Parse((string)scriptTmp.horseData["leg_whitespot_bl"]);
        int legBR = int.Parse((string)scriptTmp.horseData["leg_whitespot_br"]);

        assignTextures(horse, hairColour2, headMark, legFR, legFL, legBR, legBL);
        buildRaceHistory(scriptTmp.raceListData);

    }

    private void retrieveHorseData()
    {
        HttpConnectionScriptHallOfFame script = new HttpConnectionScriptHallOfFame();
        // The horse_id entry of the JSON scene-change argument becomes the request body, and
        // recieveHorseData is registered to handle the reply.
        JSONObject json = new JSONObject(DataManager.Instance.webView.sceneChangeArg);

        JSONObject js = GachaJSON.getByJsonToJSONObject(json, "horse_id");

        script.initSendData(js.ToString());
        HttpConnection.CallBack callback = new HttpConnection.CallBack(recieveHorseData);
        LayerConnection.ConnectionStart(script, callback);
    }

    /// <summary>
    /// Splits the amount at 10000 with two localized unit suffixes. For example, 123456 gives
    /// "12"+str[378]+"3456"+str[379]+"G". Zero or any negative amount gives "0G".
    /// </summary>
    string intToJPNMoneyString(int money)
    {
        string str = string.Empty;
        if (money >= 10000)
        {
            str += (money / 10000) + Localiz.str[378];
        }
        if (money > 0)
        {
            str += (money % 10000) + Localiz.str[379];
        }
        else
        {
            str += "0";
        }
        str = str + "G";
        return str;
    }

    /// <summary>
    /// Pads values below 10 with a leading zero, so "5" gives "05". Values of 10 or more come back
    /// as the original string.
    /// </summary>
    string singleToDouble(string d)
    {
        float test = float.Parse(d);
        if (test < 10f)
        {
            return "0" + test;
        }
        return d;
    }

    /// <summary>
    /// The tens digit picks the letter (0 P, 10 D, 20 C, 30 B, 40 A, 50 S) and the units digit a
    /// variant: 1 is plus, and 2 is AA or SS. Any other code returns null.
    /// </summary>
    string getRankTexture(int textureInt)
    {
        switch (textureInt)
        {
            case 40:
                {
                    return "FarmStatusRankA";
                }
            case 42:
                {
                    return "FarmStatusRankAA";
                }
            case 41:
                {
                    return "FarmStatusRankAPlus";
                }
            case 50:
                {
                    return "FarmStatusRankS";
                }
            case 51:
                {
                    return "FarmStatusRankSPlus";
                }
            case 52:
                {
                    return "FarmStatusRankSS";
                }
            case 30:
                {
                    return "FarmStatusRankB";
                }
            case 31:
                {
                    return "FarmStatusRankBPlus";
                }
            case 20:
                {
                    return "FarmStatusRankC";
                }
            case 21:
                {
                    return "FarmStatusRankCPlus";
                }
            case 10:
                {
                    return "FarmStatusRankD";
                }
            case 11:
                {
                    return "FarmStatusRankDPlus";
                }
            case 0:
                {
                    return "FarmStatusRankP";
                }
        }
        return null;
    }

    void getRankMarkIconTexture(int textureInt)
    {

    }

    void updateRank(UISprite uiSprite, int rank)
    {
        // An unknown rank code leaves the sprite as it was.
        string str = getRankTexture(rank);
        if (str == null)
        {
            return;
        }
        uiSprite.spriteName = str;
        uiSprite.MakePixelPerfect();
    }

    void updateMark(UISprite uiSprite, int mark)
    {
        string rankSpriteName = string.Empty;
        // Thresholds: above 8 is Good, 6 to 8 is OK, 4 to 5 is Triangle, and 3 or below is X. For
        // example, 7 shows OK.
        if (mark > 8)
        {
            rankSpriteName = "FarmStatusRankGood";
        }
        else if (mark > 5)
        {
            rankSpriteName = "FarmStatusRankOK";
        }
        else if (mark > 3)
        {
            rankSpriteName = "FarmStatusRankTriangle";
        }
        else
        {
            rankSpriteName = "FarmStatusRankX";
        }

        if (rankSpriteName == null)
        {
            return;
        }
        uiSprite.spriteName = rankSpriteName;
        uiSprite.MakePixelPerfect();
    }

    void exitSceneHandler()
    {
        // Reached through the back button's message and acts only in SceneMain.
        if (Application.loadedLevelName == "SceneMain")
        {
            SceneManager.Instance.changeScenePopWithEnable(true, true);

        }
    }

    string getSexString(string sex)
    {
        // Any code other than "1" or "2", including "0", uses the same localized default.
        string val = Localiz.str[367];
        if (sex == "0")
        {
            val = Localiz.str[367]; //Unknown
        } else if (sex == "1")
        {
            val = Localiz.str[366]; //Male
        } else if (sex == "2")
        {
            val = Localiz.str[777]; //Female
        }
        return val;
    }
}
