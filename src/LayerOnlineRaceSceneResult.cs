/*
 * Shows an online race's final ranking in the web view and plays the victory jingle. Start places
 * the 3D camera. Update then runs initRankingPhase once scene loading ends: it turns the horse
 * list into a flat JSON object with per-rank keys, escapes it, and posts it to a results page
 * chosen by the race's online type. That page's callback, rankingPhaseCallBack, returns to the top
 * scene and fades out the cheer and the jingle.
 */
using System.Collections;
using UnityEngine;

public class LayerOnlineRaceSceneResult : LayerOnlineRaceSceneBase
{
    public enum PHASE : int
    {
        RANKING = 0,
    }

    private PHASE now_phase;

    private void changePhase(PHASE phase)
    {
        phaseInitFlg = false;
        now_phase = phase;
    }

    void Start()
    {
        UtilityFunction.systemLog("LayerRaceResult Start");
        GameObject camera = GameObject.Find("Camera(3D)").gameObject;
        camera.transform.position = new Vector3(0, -1f, 0);
        camera.transform.rotation = Quaternion.Euler(335f, 0f, 0f);
        changePhase(PHASE.RANKING);
    }

    void Update()
    {
        // Nothing runs while a layer is still loading; after that, the phase's init runs once and
        // later frames call its update.
        if (!SceneManager.Instance.hasLayerNowLoading())
        {
            if (!phaseInitFlg)
            {
                switch (now_phase)
                {
                    case PHASE.RANKING: initRankingPhase(); break;
                }
                phaseInitFlg = true;
            }
            else
            {
                switch (now_phase)
                {
                    case PHASE.RANKING: updateRankingPhase(); break;
                }
            }
        }
    }

    void initRankingPhase()
    {
        Debug.Log("initRankingPhase");
        // This title is overwritten further down, before the web view opens.
        DataManager.Instance.webView.titlName = Localiz.str[384];
        DataManager.Instance.webView.apps = "web";

        JSONObject json = new JSONObject(JSONObject.Type.OBJECT);

        float timeTemp = 0.0f;
        float margin = 0.0f;

        OneRaceRaceData raceData = layerOnlineRaceMain.getOneRaceData().raceData;
        System.Collections.ArrayList horses = layerOnlineRaceMain.getOneRaceData().horseDataList;

        json.AddField("open_id", raceData.open_id);
        json.AddField("race_id", raceData.race_id);

        int horseCount = horses.Count;
        // For each rank from 0 up to count - 1, the inner loop finds the horse holding that
        // ranking and keeps the last match. A rank that no horse holds is skipped, so the keys can
        // have gaps.
        for (int rank = 0; rank < horseCount; ++rank)
        {
            OneRaceHorseData horse = null;
            for (int j = 0; j < horseCount; ++j)
            {
                if (((OneRaceHorseData)horses[j]).ranking == rank)
                {
                    horse = (OneRaceHorseData)horses[j];
                }
            }
            if (horse == null)
            {
                continue;
            }

            json.AddField("horse_id_" + rank, horse.horse_id);
            json.AddField("ranking_" + rank, horse.ranking);
            json.AddField("mine_" + rank, horse.mine_flg);
            json.AddField("name_" + rank, horse.name);
            // Helmet colour uses the 1-based gate number: horse number 2 gets the colour for 3
            // plus the suffix _3.
            json.AddField("color_" + rank, UtilityFunction.getHelmetColor(horse.number + 1, horseCount) + "_" + (horse.number + 1));
            // Time is sent as truncated tenths, so 95.67 seconds becomes 956.
            json.AddField("time_" + rank, (int)(horse.time * 10));
            // Margin to the horse placed just before, in truncated hundredths: 60.123 then 60.456
            // gives (6045 - 6012) / 100 = 0.33. The first horse is measured against 0, and a
            // negative gap is clamped to 0.
            margin = (float)(Mathf.Floor(horse.time * 100) - Mathf.Floor(timeTemp * 100)) / 100;
            if (margin < 0)
            {
                margin = 0;
            }
            json.AddField("margin_" + rank, RaceResultBoardCommon.getMargin(margin, 1));
            json.AddField("open_param_" + rank, horse.open_status_now);
            // Sends the horse stat that matches its open_status_now code.
            json.AddField("open_param_value_" + rank, getCloseParameter(horse.open_status_now, horse));
            timeTemp = horse.time;
        }
        json.AddField("raceName", layerOnlineRaceMain.getOneRaceData().raceData.name);

        string jsonString = json.print();
        // Escaped so the JSON survives as the value of json_string in the POST body.
        string escapeString = System.Uri.EscapeDataString(jsonString);

        // An online type not listed here leaves page and callBack as they were.
        switch (raceData.online_race_type)
        {
            case 0:
                DataManager.Instance.webView.page = "onlinerace/raceresultboard";
                DataManager.Instance.webView.callBack = rankingPhaseCallBack;
                break;
            case 1:
                DataManager.Instance.webView.page = "friendrace/raceresultboard";
                DataManager.Instance.webView.callBack = rankingPhaseCallBack;
                break;
            case 2:
                DataManager.Instance.webView.page = "ev_impact/raceresultboard";
                DataManager.Instance.webView.callBack = rankingPhaseCallBack;
                break;
            case 3:
                DataManager.Instance.webView.page = "onlinerace2/raceresultboard";
                DataManager.Instance.webView.callBack = rankingPhaseCallBack;
                break;
            case 9:
                DataManager.Instance.webView.page = "ev_ghk_onlinebet/raceresultboard";
                DataManager.Instance.webView.callBack = rankingPhaseCallBack;
                break;
        }
        DataManager.Instance.webView.titlName = Localiz.str[385];
        DataManager.Instance.webView.postData = "json_string=" + escapeString;
        DataManager.Instance.webView.buttonClose = false;
        DataManager.Instance.webView.buttonBack = false;
        DataManager.Instance.webView.type = DataManager.WebView.TYPE.RED;
        SceneManager.Instance.disable();
        SceneManager.Instance.push("sceneWebView");

        // The jingle starts right after the results web view has been pushed.
        playerWinnersCircleJingle();
    }

    public void pushBackButton()
    {
        layerOnlineRaceMain.changePhaseTopScene();
    }

    /// <summary>
    /// Maps a status code to the horse field it stands for: 0 and 7 give dirt, 1 and 2 good
    /// distance, 3 and 9 bad track, and 10 or any unknown code gives 0.
    /// </summary>
    private int getCloseParameter(int open_status_now, OneRaceHorseData horse)
    {
        int result = open_status_now;
        switch (result)
        {
            case 0:
            case 7: return horse.dirt;
            case 1:
            case 2: return horse.good_distance;
            case 8: return horse.small_turning_circle;
            case 6: return horse.clockwise;
            case 5: return horse.anti_clockwise;
            case 3: return horse.bad_track;
            case 9: return horse.bad_track;
            case 4: return horse.slope;
            case 10: return 0;
            default: return 0;
        }
    }

    void updateRankingPhase()
    {
    
    }

    /// <summary>
    /// Leaving the results returns to the top scene and fades the cheer and the jingle over 3
    /// seconds.
    /// </summary>
    public void rankingPhaseCallBack(string result)
    {
        Debug.Log("rankingPhaseCallBack");
        layerOnlineRaceMain.changePhaseTopScene();

        SoundManager.stopEnv(SoundManager.ENV.WINNING_CHEER, 3f);
        Debug.LogWarning("Stop cheer");
        SoundManager.stopJingle(3f);
        Debug.LogWarning("Stop jingle (3f)");
    }

    /// <summary>
    /// Follows the same rule as the race layer: only a first-placed player horse plays a jingle,
    /// with the G1 jingle for ranks 8 and 11.
    /// </summary>
    public void playerWinnersCircleJingle()
    {
        Debug.Log("playerWinnersCircleJingle=============================1");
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
        if (result)
        {
            SoundManager.JINGLE assetKey;
            switch (layerOnlineRaceMain.getOneRaceData().raceData.rank)
            {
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
                case 8:
                    assetKey = SoundManager.JINGLE.VICTORY_G1;
                    break;
                case 9:
                case 10:
                    assetKey = SoundManager.JINGLE.VICTORY_SPECIAL;
                    break;
                case 11:
                    assetKey = SoundManager.JINGLE.VICTORY_G1;
                    break;
            }
            SoundManager.playJingle(assetKey);
        }
        Debug.Log("playerWinnersCircleJingle=============================2");
    }
}
