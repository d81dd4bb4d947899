/*
 * Opens the stand page for one race in the web view and routes the page's replies. Update sets up
 * and pushes the web view once scene loading ends. pushButton then reads the JSON reply's phase to
 * fetch race data, go to entry selection, or close the web view.
 */
using UnityEngine;
using System.Collections;

public class LayerOnlineRaceSceneStand : LayerOnlineRaceSceneBase {
    private int open_id;
    private int online_race_type;

    public LayerOnlineRaceSceneStand() {
    }

    public void setOpenId(int i){
        open_id = i;
    }

    public void setOnlineRaceType(int i){
        online_race_type = i;
    }

    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
        if (!SceneManager.Instance.hasLayerNowLoading())
        {
            if (!phaseInitFlg)
            {
                phaseInitFlg = true;
                Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!set!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");

                DataManager.Instance.webView.titlName = Localiz.str[386];
                DataManager.Instance.webView.apps = "web";

                // Type 3 picks the onlinerace2 page; the check reads DataManager's
                // online_race_type, not the field set by setOnlineRaceType.
                if (DataManager.Instance.online_race_type == 3)
                {
                    DataManager.Instance.webView.page = "onlinerace2/stand?open_id=" + open_id;
                }
                else
                {
                    DataManager.Instance.webView.page = "onlinerace/stand?open_id=" + open_id;
                }
                // When race data is loaded, its open_id replaces the one given to setOpenId.
                if (layerOnlineRaceMain.getOneRaceData() != null)
                {
                    if (DataManager.Instance.online_race_type == 3)
                    {
                        DataManager.Instance.webView.page = "onlinerace2/stand?open_id=" + layerOnlineRaceMain.getOneRaceData().raceData.open_id;
                    }
                    else
                    {
                        DataManager.Instance.webView.page = "onlinerace/stand?open_id=" + layerOnlineRaceMain.getOneRaceData().raceData.open_id;
                    }
                }
                DataManager.Instance.webView.buttonClose = true;
                DataManager.Instance.webView.buttonBack = true;
                DataManager.Instance.webView.buttonCloseCallBack = LayerOnlineRaceMain.gotoFarm;
                DataManager.Instance.webView.buttonBackCallBack = pushBackButton;
                DataManager.Instance.webView.callBack = pushButton;
                DataManager.Instance.webView.type = DataManager.WebView.TYPE.RED;
                SceneManager.Instance.disable();
                SceneManager.Instance.push("sceneWebView");
            }
        }
	}

    public void pushButton(string result)
    {
        Debug.Log("LayerOnlineRaceSceneStand pushButton = " + result);
        Hashtable hash = UtilityFunction.jsonStringToHashtable(result);
        // The reply must carry a phase key. Any value other than next or entry pops the web view
        // and re-enables this scene.
        string phase = hash["phase"].ToString();
        if (phase.CompareTo("next") == 0)
        {
            layerOnlineRaceMain.changePhaseGetData();
        }
        else if (phase.CompareTo("entry") == 0)
        {
            layerOnlineRaceMain.changePhaseEntrySelect();
        }
        else
        {
            SceneManager.Instance.pop();
            SceneManager.Instance.enable();
        }
    }

    public void pushBackButton()
    {
        layerOnlineRaceMain.changePhaseTopScene();
    }
}
