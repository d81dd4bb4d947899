/*
 * Shows the online race top page in the web view and turns its JSON replies into phase changes on
 * the main layer. Update pushes the web view once scene loading ends. The page path depends on the
 * online race type and carries messageId, which setMessageId sets before the page is built.
 * pushButton dispatches on the reply's page and phase keys.
 */
using UnityEngine;
using System.Collections;

public class LayerOnlineRaceSceneTop : LayerOnlineRaceSceneBase
{
    public enum MESSAGE_ID : int
    {
        NO = 0,					// OFF
        ENTRY_SUCCESS,			// 結果画面
        ENTRY_ERROR_UNNOWN,		// エラー不明
        ENTRY_ERROR_POINT,		// エラーポイント不足
        ENTRY_ERROR_ALREADY,	// エラー登録済み
        ENTRY_ERROR_TIME,		// エラー時間オーバー
    }
    /// <summary>
    /// Sent to the page as messageId; MESSAGE_ID lists the codes, but they are stored here as a
    /// plain int.
    /// </summary>
    private int messageId = (int)MESSAGE_ID.NO;

    public LayerOnlineRaceSceneTop()
    {
    }

    public void setMessageId(int messageId_)
    {
        messageId = messageId_;
    }

    // Use this for initialization
    void Start()
    {
        // Keeps the device from sleeping and stops all environment sounds before createWebView
        // starts the online BGM.
        UtilityFunction.setSleepNever();
        SoundManager.stopEnvAll();
    }

    // Update is called once per frame
    void Update()
    {
        if (!SceneManager.Instance.hasLayerNowLoading())
        {
            if (!phaseInitFlg)
            {
                createWebView();
                phaseInitFlg = true;
            }
        }
    }

    public void createWebView(){
        SoundManager.playBgm(SoundManager.BGM.ONLINE);
        Debug.Log("LayerOnlineRaceSceneTop=========================");

        DataManager.Instance.webView.titlName = Localiz.str[387];
        DataManager.Instance.webView.apps = "web";
        // Type 3 opens a landing page without messageId, and a type not listed keeps whatever page
        // was set before.
        switch (layerOnlineRaceMain.getOnlineRaceType())
        {
            case 0: DataManager.Instance.webView.page = "onlinerace/top?messageId=" + messageId; break;
            case 1: DataManager.Instance.webView.page = "friendrace/top?messageId=" + messageId; break;
            case 2: DataManager.Instance.webView.page = "ev_impact/top?messageId=" + messageId; break;
            case 3: DataManager.Instance.webView.page = "onlinerace2/landing"; break;
            case 9: DataManager.Instance.webView.page = "ev_ghk_onlinebet/top?messageId=" + messageId; break;
        }

        Debug.Log("333333333 = " + DataManager.Instance.webView.page);
        DataManager.Instance.webView.buttonClose = true;
        DataManager.Instance.webView.buttonBack = true;
        DataManager.Instance.webView.callBack = pushButton;
        DataManager.Instance.webView.buttonCloseCallBack = LayerOnlineRaceMain.gotoFarm;
        DataManager.Instance.webView.type = DataManager.WebView.TYPE.RED;
        SceneManager.Instance.disable();
        SceneManager.Instance.push("sceneWebView");
    }

	public void gotoTop()
	{
        Debug.Log("top return !!!");
        layerOnlineRaceMain.changePhaseTopScene();
	}


    public void pushButton(string result)
    {
        Hashtable hash = UtilityFunction.jsonStringToHashtable(result);
        string page = hash["page"].ToString();
        // Top-page replies need a phase key. change_phase_stand also needs open_id, race_unique_id
        // and online_race_type as integer strings, because int.Parse throws otherwise.
        if (page.CompareTo("top") == 0)
        {
            string phase = hash["phase"].ToString();

            if (phase.CompareTo("change_phase_getdata") == 0)
            {
                layerOnlineRaceMain.changePhaseGetData();
            }
            else if (phase.CompareTo("change_phase_entryselect") == 0)
            {
                layerOnlineRaceMain.changePhaseEntrySelect();
            }
            else if (phase.CompareTo("change_phase_stand") == 0)
            {
                int openId = int.Parse(hash["open_id"].ToString());
                int raceUniqueId = int.Parse(hash["race_unique_id"].ToString());
                int onlineRaceType = int.Parse(hash["online_race_type"].ToString());
               layerOnlineRaceMain.changePhaseEntry(true, openId, raceUniqueId, onlineRaceType);
            }

        }
        else if (page.CompareTo("watch_race_top") == 0)
        {
            // Watch-race replies default each missing id to 0. The info and race phases both fetch
            // data with the same arguments, and any other phase does nothing.
            int openId = 0;
            int raceUniqueId = 0;
            int onlineRaceType = 0;

            if (hash.ContainsKey("open_id"))
            {
                openId = int.Parse(hash["open_id"].ToString());
            }
            if (hash.ContainsKey("race_unique_id"))
            {
                raceUniqueId = int.Parse(hash["race_unique_id"].ToString());
            }
            if (hash.ContainsKey("online_race_type"))
            {
                onlineRaceType = int.Parse(hash["online_race_type"].ToString());
            }

            string phase = hash["phase"].ToString();

            if (phase.CompareTo("info") == 0)
            {

                layerOnlineRaceMain.changePhaseGetData(true, openId, raceUniqueId, onlineRaceType);
            }
            else if (phase.CompareTo("race") == 0)
            {
                layerOnlineRaceMain.changePhaseGetData(true, openId, raceUniqueId, onlineRaceType);
            }
        }
		

    }
}
