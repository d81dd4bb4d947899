/*
 * Shows the finished race's result board in a web view. On the first Update after Start, it
 * serializes the horses in finishing order into JSON, URL-escapes it into post data and pushes the
 * web-view scene. The web view's callback then returns control to the main race layer. changePhase
 * clears phaseInitFlg, so the init method runs once and the empty update method runs on every
 * later frame.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

using UnityEngine;


public class LayerRaceResult : LayerRaceBase
{
    public enum PHASE
    {
        RANKING,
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

        // The 3D camera is found by name and repositioned before the web view opens.
        GameObject obj = GameObject.Find("Camera(3D)").gameObject;
        obj.transform.position = new Vector3(0, -1f, 0);
        obj.transform.rotation = Quaternion.Euler(335f,0f,0f);

        changePhase(PHASE.RANKING);
    }

    void Update()
    {
        if (phaseInitFlg == false)
        {
            switch (now_phase)
            {
				case PHASE.RANKING:
                    initRankingPhase();
                    break;
            }
            phaseInitFlg = true;
        }
        else
        {
            switch (now_phase)
            {
				case PHASE.RANKING:
                    updateRankingPhase();
                    break;
            }
        }
    }

    private void initRankingPhase()
    {
        Debug.Log("initRankingPhase");

        // レース結果掲示板を表示させる
        DataManager.Instance.webView.titlName = Localiz.str[419];
        DataManager.Instance.webView.apps = "web";
        JSONObject root = new JSONObject(JSONObject.Type.OBJECT);
        float oldTime = 0f;
        float ftemp = 0f;
        OneRaceRaceData raceData = layerRaceMain.getOneRaceData().raceData;
        ArrayList horseList = layerRaceMain.getOneRaceData().horseDataList;

        root.AddField("open_id", raceData.open_id);
        root.AddField("race_id", raceData.race_id);
        int horseCount = horseList.Count;
        // i walks finishing positions 0..count-1, and the inner loop finds the horse whose ranking
        // equals i, keeping the last match. A position with no horse is skipped, so every field
        // key carries the finishing position rather than the list index.
        for (int i = 0; i < horseCount; i++)
        {
            OneRaceHorseData hData = null;
            for (int j = 0; j < horseCount; j++)
            {
                if (((OneRaceHorseData)horseList[j]).ranking == i)
                {
                    hData = (OneRaceHorseData)horseList[j];
                }
            }
            if (hData == null)
            {
                continue;
            }
            root.AddField("horse_id_" + i, hData.horse_id);
            root.AddField("ranking_" + i, hData.ranking);
            root.AddField("mine_" + i, hData.mine_flg);
            root.AddField("name_" + i, hData.name);
            // Combines the helmet color for the 1-based gate number with that number, e.g. number
            // 4 gives "<color>_5".
            root.AddField("color_" + i, (UtilityFunction.getHelmetColor((hData.number + 1), horseCount)) + "_" + (hData.number + 1));
            // Time is sent as an integer in tenths: 83.47 becomes 834.
            root.AddField("time_" + i, (int)(hData.time * 10));
            // Margin to the horse one place ahead, with both times floored to hundredths: 83.47
            // after 83.12 gives (8347-8312)/100 = 0.35. The winner's margin is its whole time
            // because oldTime starts at 0, and negative gaps are clamped to 0.
            ftemp = (Mathf.Floor(hData.time * 100f) - Mathf.Floor(oldTime * 100f)) / 100f;
            if (ftemp < 0)
            {
                ftemp = 0;
            }
            root.AddField("margin_" + i, RaceResultBoardCommon.getMargin(ftemp));
            root.AddField("open_param_" + i, hData.open_status_now);
            root.AddField("open_param_value_" + i, getCloseParameter(hData.open_status_now, hData));
            root.AddField("jockey_id_" + i, hData.jockey_id);
            oldTime = hData.time;
            //コメント
            if (hData.mine_flg == true)
            {
                root.AddField("raceCommentNumber", hData.raceCommentNumber);
                root.AddField("raceCommentGateTime", hData.raceCommentGateTime);
            }
        }
        root.AddField("raceName", layerRaceMain.getOneRaceData().raceData.name);
        root.AddField("classUp", layerRaceMain.classUp);
        root.AddField("statusOpen", layerRaceMain.statusOpen);
        string s = root.print();
        
        //Uri画にはReservedCharが含まれるのでエンコードを行って誤作動を防ぐ
        string str = Uri.EscapeDataString(s);

        DataManager.Instance.webView.titlName = Localiz.str[420];
        DataManager.Instance.webView.page = "race/raceresultboard";
        // The escaped JSON goes in the json_string form field after a fixed dummy field.
        DataManager.Instance.webView.postData = "dummy=1&json_string=" + str;
        DataManager.Instance.webView.buttonClose = false;
        DataManager.Instance.webView.buttonBack = false;
        DataManager.Instance.webView.callBack = new DataManager.WebView.CallBack(rankingPhaseCallBack);
        
        // The current scene is disabled while the web view is pushed; rankingPhaseCallBack resumes
        // the flow when the page reports back.
        SceneManager.Instance.disable();
        SceneManager.Instance.push("sceneWebView");
    }

	//開示パラメーターの何を見せるか判定する
	private int getCloseParameter(int open_status_now, OneRaceHorseData horse)
	{
		// Maps the revealed-parameter code chosen by OneRaceData.getVisibleParam to the horse stat
		// shown on the board. Paired codes share a stat (0/7, 1/2, 3/9), and 10 or any unknown
		// code gives 0.
		switch (open_status_now)
		{
			case 0://砂
			case 7://芝
				return horse.dirt;
			case 1://距離適性いい時
			case 2://距離適性わるい時
				return horse.good_distance;
			case 8://小回りコース
				return horse.small_turning_circle;
			case 6://右回り
				return horse.clockwise;
			case 5://左回り
				return horse.anti_clockwise;
			case 3://走行状態いい
			case 9://走行状態わるい
				return horse.bad_track;
		   	case 4://坂
		       	return horse.slope;
			case 10:
				return 0;
		  	default:
		  		return 0;
		}
	}

    private void updateRankingPhase()
    {
    }
        
    /// <summary>
    /// Marks the web view's tutorialSuccess, sends the main layer to its data-get phase, and stops
    /// the winning cheer and the jingle, each with an argument of 3f.
    /// </summary>
    public void rankingPhaseCallBack(string result)
    {
        DataManager.Instance.webView.tutorialSuccess = true;
        layerRaceMain.changePhaseDataGetPhase(true);

        // レースの歓声のSE止める
        SoundManager.stopEnv(SoundManager.ENV.WINNING_CHEER, 3f);
        Debug.LogWarning("Stop cheer");
        // ジングル止める
        SoundManager.stopJingle(3f);
        Debug.LogWarning("Stop jingle (3f)");
    }
}
