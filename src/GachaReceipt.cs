using System;
using UnityEngine;


public class GachaReceipt : LayerBase
{
    /// <summary>
    /// Used as the number of horse slots, not as a distance.
    /// </summary>
    private const int TARGET_MOVE_LIMIT = 10;
    private const int TARGET_HORSE_INDEX = 0;

    /// <summary>
    /// Read from "price_type"; the value 1 selects rain, overcast weather and the particle effect.
    /// </summary>
    int gachaType = 1;
    private FadeEffect fade;
    private GachaParticleEffect particle;
    private GachaHorses horses;
    private GachaCamera _camera;
    private BloomEffect bloom;

    private bool inFinalSpurt = false;

    JSONObject statusJson;
    /// <summary>
    /// Latches the result reveal so Update performs it only once.
    /// </summary>
    bool destroyedGlow = false;

    bool loadEnded = false;

    /// <summary>
    /// Captured in Awake before the music is stopped, so that endScene can resume it.
    /// </summary>
    SoundManager.BGM previousBGM;

    void Awake()
    {
        fade = gameObject.AddComponent<FadeEffect>();
        horses = gameObject.AddComponent<GachaHorses>();

        int num = TARGET_MOVE_LIMIT;

        if (Application.loadedLevelName == "SceneMain")
        {
            JSONObject json = new JSONObject(DataManager.Instance.webView.sceneChangeArg);
            statusJson = GachaJSON.getByJsonToJSONObject(json, "status");
            gachaType = GachaJSON.getByJsonToInteger(json, "price_type");

            horses.horses = new GameObject[num];
            for (int index = 0; index < num; ++index)
            {
                // Slots past the end of the status list get dummy horses. For example, with 3
                // statuses, slots 3 to 9 become dummies numbered 4 to 10.
                if (index >= statusJson.list.Count)
                {
                    horses.horses[index] = horses.createDummyHorse(index + 1);
                    continue;
                }
                int hairColor = GachaJSON.getByJsonToInteger(statusJson[index], "hair_color");
                int headSpot = GachaJSON.getByJsonToInteger(statusJson[index], "head_whitespot");
                int flSpot = GachaJSON.getByJsonToInteger(statusJson[index], "leg_whitespot_fl");
                int frSpot = GachaJSON.getByJsonToInteger(statusJson[index], "leg_whitespot_fr");
                int blSpot = GachaJSON.getByJsonToInteger(statusJson[index], "leg_whitespot_bl");
                int brSpot = GachaJSON.getByJsonToInteger(statusJson[index], "leg_whitespot_br");

                // Horse numbers are 1-based. The front-right value is passed before front-left,
                // and back-right before back-left, so keep this argument order if the call
                // changes.
                horses.horses[index] = horses.createHorse(index + 1, hairColor, headSpot, frSpot, flSpot, brSpot, blSpot);

                // Only the lead horse's rank decides the glow colour.
                if (index == TARGET_HORSE_INDEX)
                {
                    int rankValue = GachaJSON.getByJsonToInteger(statusJson[index], "horse_rank");
                    updateGlowChild(rankValue);
                }
            }
        }
        else
        {
            horses.horses = new GameObject[num];
            for (int index = 0; index < horses.horses.Length; ++index)
                horses.horses[index] = horses.createHorse(index + 1, 0, 0, 0, 0, 0, 0);

            // Outside the main scene every horse uses zero markings, and rank 52 selects the
            // rainbow glow.
            updateGlowChild(52);
        }

        // The lead horse's real body stays hidden until the result phase, so only its glow is seen
        // while running.
        horses.activateMainHorseBody(false);

        Sky skyBackground = gameObject.AddComponent<Sky>();
        skyBackground.sky.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        skyBackground.sky.transform.localPosition = new Vector3(0, -10, 0);

        if (gachaType == 1)
        {
            particle = gameObject.AddComponent<GachaParticleEffect>();
            particle.type = 0;
            particle.position = new Vector3(6, 1, 1);
            skyBackground.setupWeather((int)Sky.WeatherType.OVERCAST, false);

            GameObject rain = (GameObject)GameObject.Instantiate(Resources.Load("prefabs/effects/rain/rain") as GameObject);
            rain.name = "rain";
            rain.transform.localPosition = Vector3.one;

            SoundManager.playEnv(SoundManager.ENV.RAIN, 0);
        }
        else
            skyBackground.setupWeather((int)Sky.WeatherType.CLEAR, false);

        ConveyorGrass bg = gameObject.AddComponent<ConveyorGrass>();
        bg.convey = true;

        // This must run before stopBgm, or the track to restore would already be gone.
        previousBGM = SoundManager.getNowBgm();

        SoundManager.stopBgm(0);
    }

    void Start()
    {
        horses.positions = new float[,] {{5.5f,  -1.0f},
                                         {3.0f,  4.0f},
                                         {2.0f,  2.0f },
                                         {6.0f,  -1.0f},
                                         {1.0f,  2.0f },
                                         {7.0f,  0.0f },
                                         {8.0f,  2.0f },
                                         {8.5f,  4.0f },
                                         {9.0f,  6.0f },
                                         {4.5f,  4.0f },
                                         {5.5f,  -2.0f } };

        GameObject cameraObj = GameObject.Find("Camera(3D)");
        if (cameraObj != null)
        {
            int qualityLevel = PreviewLabs.PlayerPrefs.GetInt("QUALITY_LV", 0);
            _camera = cameraObj.gameObject.AddComponent<GachaCamera>();
            // The camera follows the lead horse until playFadeOut clears the target.
            _camera.target = horses.horses[0].transform;
            _camera.transform.localScale = new Vector3(1, 1, 1);

            // The normal end path runs playFadeOut and then endScene when the fade finishes. A
            // skip tap calls endScene directly.
            _camera.END_SCENE_EVENT += playFadeOut;
            _camera.SKIP_TAP_EVENT += endScene;

            _camera.gachaType = gachaType;

            // Free and ticket pulls start 25 units ahead of the lead horse, turned 180 degrees to
            // face it. Paid pulls start 10 units to its side and 8 units up.
            if (_camera.gachaType == GachaCamera.GACHA_FREE || _camera.gachaType == GachaCamera.GACHA_TICKET)
            {
                _camera.transform.position = new Vector3(_camera.target.transform.position.x, 1, _camera.target.transform.position.z + 25);
                _camera.transform.eulerAngles = new Vector3(0, 180, 0);
            }
            else if (_camera.gachaType == GachaCamera.GACHA_PAID)
            {
                _camera.transform.position = new Vector3(_camera.target.transform.position.x - 10, 8, _camera.target.transform.position.z);
            }
        }

        horses.glowChildIndex = 0;
    }

    void Update()
    {
        // Nothing runs, including horse movement, while any layer is still loading.
        if (SceneManager.Instance.hasLayerNowLoading()) return;

        if (!SceneManager.Instance.hasLayerNowLoading() && !loadEnded)
        {
            // The black fade-in runs once, on the first frame after loading ends. When the
            // GACHA_FLAG_DIRECT preference is 1, the scene ends at once.
            loadEnded = true;

            fade.baseColour = FadeEffect.BLACK;
            fade.duration = 2.0f;
            fade.direction = FadeEffect.FADE_OUT;
            fade.currentFade = 1.0f;
            fade.play();

            Debug.LogWarning("Prefs " + PreviewLabs.PlayerPrefs.GetInt("GACHA_FLAG_DIRECT", 0));

            if (PreviewLabs.PlayerPrefs.GetInt("GACHA_FLAG_DIRECT", 0) == 1)
            {
                endScene();
            }
        }

        if (horses == null || horses.horses[0] == null)
            return;

        Vector3 position = horses.horses[0].transform.position;
        // The lead horse gains 0.2 on z each frame and pins y to 0. It stops once z reaches 10, so
        // from z 0 that takes 50 frames. Once the final spurt starts, it keeps moving with no
        // limit.
        if (position.z < 10.0f || inFinalSpurt == true)
        {
            horses.horses[0].transform.position = new Vector3(horses.horses[0].transform.position.x, 0,
                horses.horses[0].transform.position.z + 0.2f);
        }

        // The reveal shows the real body, removes the glow and starts a white flash fading out. It
        // plays a thunder sound whose variant depends on the pull type.
        if (_camera.phase == GachaCamera.FLAG_RESULT && destroyedGlow == false)
        {
            horses.activateMainHorseBody(true);
            horses.destroyGlowHorse();
            destroyedGlow = true;

            fade.baseColour = FadeEffect.WHITE;
            fade.duration = 2.0f;
            fade.direction = FadeEffect.FADE_OUT;
            fade.currentFade = 1.0f;
            fade.play();

            if (gachaType == GachaCamera.GACHA_PAID)
            {
                SoundManager.playSe(SoundManager.SE.THUNDER0, 1.0f);
            }
            else if (gachaType == GachaCamera.GACHA_FREE)
            {
                SoundManager.playSe(SoundManager.SE.THUNDER1, 1.0f);
            }
        }
    }

    void OnDestroy()
    {
        Destroy(fade);
        Destroy(particle);
        Destroy(horses);
        Destroy(_camera);
        Destroy(bloom);

        // Sky and rain are found by object name, so these names must match the ones set when they
        // were created.
        Destroy(GameObject.Find("Sky"));
        Destroy(GameObject.Find("rain"));

        SoundManager.stopEnv(SoundManager.ENV.RAIN, 0);
    }

    private void playFadeOut()
    {
        // Clearing the target releases the camera, so it stops following while the horse runs off.
        _camera.target = null;

        inFinalSpurt = true;

        fade.baseColour = FadeEffect.WHITE;
        fade.duration = 2.0f;
        fade.direction = FadeEffect.FADE_IN;
        fade.play();

        // endScene is subscribed after play, so the scene ends when this white fade completes.
        fade.FADE_END_EVENT += endScene;
    }

    private void updateGlowChild(int rankValue)
    {
        // Any earlier flashing component is removed first, so a rank change leaves only the fixed
        // colour or a single rainbow flasher. Ranks above 52 match no branch and keep the existing
        // colour.
        Destroy(horses.horseGlow.GetComponent<FlashingHorse>());

        // The bounds are inclusive upper limits. For example, rank 35 fails 11, 21 and 31 but
        // passes 42, so it is tinted red.
        if (rankValue <= 11)
        {
            Debug.Log("White ora : " + rankValue);
            horses.glowChildColour = new Color(0.3f, 0.0f, 1.0f);
        }
        else if (rankValue <= 21)
        {
            Debug.Log("Blue ora : " + rankValue);
            horses.glowChildColour = Color.blue;
        }
        else if (rankValue <= 31)
        {
            Debug.Log("Green ora : " + rankValue);
            horses.glowChildColour = Color.green;
        }
        else if (rankValue <= 42)
        {
            Debug.Log("Red ora : " + rankValue);
            horses.glowChildColour = Color.red;
        }
        else if (rankValue <= 51)
        {
            Debug.Log("Gold ora : " + rankValue);
            horses.glowChildColour = Color.yellow;
        }
        else if (rankValue <= 52)
        {
            Debug.Log("Rainbow ora : " + rankValue);

            FlashingHorse rainbow = horses.horseGlow.AddComponent<FlashingHorse>();
        }
    }

    private void endScene()
    {
        Debug.Log("End Scene");
        // This pops back to the previous scene, shows the web view again and resumes the music
        // saved in Awake.
        SceneManager.Instance.changeScenePopWithEnable(true, true);

        webView.getWebViewObject().EvaluateJS("toggleDisplay();");

        SoundManager.playBgm(previousBGM, 1, false);
    }
}
/// <summary>
/// Makes the object it is attached to flicker through six colours, switching at random every tenth
/// of a second.
/// </summary>
public class FlashingHorse : MonoBehaviour
{
    float time = 0.0f;
    Color[] colorArr = {new Color(0.3f, 0.0f, 1.0f), Color.blue, Color.green, Color.red, Color.yellow, Color.magenta };

    void Update()
    {
        time += Time.deltaTime;
        // The timer resets to zero rather than subtracting 0.1, so leftover time is dropped and
        // the switch rate depends on frame length.
        if (time > 0.1f)
        {
            time = 0.0f;
            // The integer overload excludes the upper bound, so the index falls in 0 to 5.
            int randomIndex = UnityEngine.Random.Range(0, colorArr.Length);

            glowChildColour = colorArr[randomIndex];
        }
    }

    public Color glowChildColour
    {
        // This property is write-only. It tints the material of the SkinnedMeshRenderer at child
        // path HorseSkeleton2/Reference and does nothing if that child or renderer is missing.
        set
        {
            Transform glowChild = gameObject.transform.Find("HorseSkeleton2/Reference");
            if (glowChild != null)
            {


                SkinnedMeshRenderer colorChanger = glowChild.GetComponent<SkinnedMeshRenderer>();
                if (colorChanger != null)
                {
                    colorChanger.material.color = value;
                }
            }
        }
    }
}
