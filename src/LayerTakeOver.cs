/*
 * Offers two ways to carry an account onto this device: a web view form whose reply comes back to
 * sessionConnectionStart, and a device-token check that, once the player confirms the account it
 * found, sends a takeover request. Each server reply becomes a numeric code shown in an OK dialog,
 * and only code 1 names callBackTackOver as the dialog callback, which moves on to the farm scene.
 * The device-token path spans two requests, so the invite id from the first reply is kept in a
 * field until the confirm dialog answers. The Android back key and the back button both return to
 * the title scene.
 */
using UnityEngine;
using System.Collections;

public class LayerTakeOver : LayerBase
{
    //============================================================
    //^.^ 初期化処理.
    //============================================================
    private GameObject panelAnchorBottom;
    private GameObject panelAnchorUp;
    /// <summary>
    /// Set by recvDeviceToken when the check returns code 1 and read later by callBackDeviceToken,
    /// so the takeover request names the same account the player saw in the confirm dialog; it
    /// stays empty until such a reply arrives.
    /// </summary>
    private string takeOverDeviceTokenInviteId = string.Empty;

    void Start()
    {
        // The same two anchor objects registered with ResolutionSupport here are released in
        // OnDestroy, so both methods rely on these fields keeping the children found at start.
        panelAnchorBottom = base.transform.FindChild("Anchor(Bottom)").gameObject;
        panelAnchorUp = base.transform.FindChild("Anchor(Up)").gameObject;
        ResolutionSupport.entryAnchorBottom(panelAnchorBottom);
        ResolutionSupport.entryAnchorUp(panelAnchorUp);
    }

    //============================================================
    //^.^ 終了処理.
    //============================================================
    void OnDestroy()
    {
        ResolutionSupport.clearAnchorBottom(panelAnchorBottom);
        ResolutionSupport.clearAnchorUp(panelAnchorUp);
    }

    //============================================================
    //^.^ 更新処理.
    //============================================================
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            //Androidのみ、端末のBackキーが押されたらシーンをポップ.
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                pushButtonBack();
            }
        }
    }

    //============================================================
    //^.^ ボタン用コールバック関数.
    //============================================================
    private void pushButtonBack()
    {
        // The Android back key in Update and the back button share this call, so both leave for
        // SceneTitle in the same way.
        SceneManager.Instance.changeScenePopWithPush("SceneTitle", true, true);
    }

    private void pushButtonNew()
    {
        SceneManager.Instance.changeScenePopWithPush("SceneSetting", true, true);
    }

    private void pushButtonContinue()
    {
        const string platformString = "";

        // The post body is a form-style string carrying this device's UIID and platform id, e.g.
        // "uiid=U&platform_id=P".
        string uiidValue = PluginManager.Instance.getUIID();
        string platformId = platformString + UtilityProject.getPlatformId();
        string postDataString = string.Format("uiid={0}&platform_id={1}", uiidValue, platformId);

        DataManager.Instance.webView.titlName = "繼承";
        DataManager.Instance.webView.apps = "web";
        DataManager.Instance.webView.page = "jmb/restore";
        // Whatever string the page returns is handed to sessionConnectionStart, which parses it as
        // JSON and shows the outcome.
        DataManager.Instance.webView.callBack = sessionConnectionStart;
        DataManager.Instance.webView.postData = postDataString;
        DataManager.Instance.webView.buttonClose = true;
        DataManager.Instance.webView.buttonBack = true;

        // The current scene is disabled before the web view scene is pushed on top, so this layer
        // stops reacting while the page is open.
        SceneManager.Instance.disable();
        SceneManager.Instance.push("sceneWebView");
    }

    private void pushButtonDeviceToken()
    {
        string platformId = "" + UtilityProject.getPlatformId();
        string deviceToken = DataManager.Instance.appInfo.deviceToken;

        HttpConnectionScriptCheckDeviceToken script = new HttpConnectionScriptCheckDeviceToken();
        // The check sends the token stored in appInfo together with the platform id;
        // LayerConnection passes the finished script to recvDeviceToken.
        script.initSendData(deviceToken, platformId);
        HttpConnection.CallBack callback = new HttpConnection.CallBack(recvDeviceToken);
        LayerConnection.ConnectionStart(script, callback);
    }

    //============================================================
    //^.^ 引き継ぎconnection処理
    //============================================================
    void sessionConnectionStart(string receiveString)
    {
        Debug.Log("sessionConnectionStart with returned receiveString: " + receiveString);

        JSONObject jsonValue = new JSONObject(receiveString);
        System.Collections.Hashtable hashValue = new System.Collections.Hashtable();
        for (int i = 0; i < jsonValue.list.Count; i++)
        {
            hashValue.Add(jsonValue.keys[i], (JSONObject)jsonValue.list[i]);
        }

        Debug.Log("connection_result: " + jsonValue["data"]["connection_result"]);
        // connection_result is read under data, and ToString keeps the quotes of a string value,
        // so they are stripped: {"data":{"connection_result":"1"}} gives "1" and then 1. A value
        // that is not an integer makes Convert.ToInt32 throw before any dialog opens.
        string stringValue = jsonValue["data"]["connection_result"].ToString().Replace("\"", string.Empty).Trim();
        Debug.Log("string value connection_result: " + stringValue);
        int successCode = System.Convert.ToInt32(stringValue);
        Debug.Log("int value connection_result: " + successCode);

        string mesTmp = string.Empty;
        string callBack = null;
        bool errorFlag = false;
        // Code 1 is the only success: it picks message 455 and names callBackTackOver as the
        // dialog callback; 0, 2 and any other value each show their own message with no callback.
        switch (successCode)
        {
            default: Debug.Log("case default");
                mesTmp = Localiz.str[453]; errorFlag = true;
                break;
            case 0: Debug.Log("case 0");
                mesTmp = Localiz.str[454]; errorFlag = true;
                break;
            case 1: Debug.Log("case 1");
                mesTmp = Localiz.str[455]; callBack = "callBackTackOver";
                break;
            case 2: Debug.Log("case 2");
                mesTmp = Localiz.str[456]; errorFlag = true;
                break;
        }
        if (errorFlag) Debug.Log("string value errorFlag: " + errorFlag);

        // callBack stays null for every code but 1, so only a success leads on to another scene
        // when the dialog is closed.
        Dialog.start(this.gameObject, -50.0f, Dialog.STYLE.OK, mesTmp, callBack);
    }

    private void recvTakeOver(HttpConnectionScriptBase script)
    {
        // Uses the same code-to-message table as sessionConnectionStart, but reads the code from a
        // parsed HTTP script; the cast expects the connection to have been started with an
        // HttpConnectionScriptTakeOver.
        HttpConnectionScriptTakeOver script2 = (HttpConnectionScriptTakeOver)script;
        string mesTmp = string.Empty;
        string callBack = null;
        bool errorFlag = false;
        switch (script2.successCode)
        {
            default:
                mesTmp = Localiz.str[453]; errorFlag = true;
                break;
            case 0:
                mesTmp = Localiz.str[454]; errorFlag = true;
                break;
            case 1:
                mesTmp = Localiz.str[455]; callBack = "callBackTackOver";
                break;
            case 2:
                mesTmp = Localiz.str[456]; errorFlag = true;
                break;
        }
        Dialog.start(this.gameObject, -50.0f, Dialog.STYLE.OK, mesTmp, callBack);
    }
    /// <summary>
    /// Reached only through dialogs that carry this method's name as the string "callBackTackOver",
    /// so a rename must change those strings as well.
    /// </summary>
    private void callBackTackOver()
    {
        // 成功したら 農場へ戻る.
        SceneManager.Instance.changeScenePopWithPush("SceneFarm", true, true);
    }

    //============================================================
    //^.^ 機種変更connection処理
    //============================================================
    private void recvDeviceToken(HttpConnectionScriptBase script)
    {
        HttpConnectionScriptCheckDeviceToken script2 = (HttpConnectionScriptCheckDeviceToken)script;
        // Only code 1 builds the confirm dialog; its text lists the invite id, name, a date and
        // the last play date, each after a localized label and ending in a newline.
        if (script2.successCode == 1)
        {
            // Saved before the dialog opens because callBackDeviceToken runs later and has no
            // other access to this reply.
            takeOverDeviceTokenInviteId = script2.inviteId;

            string mesTmp = Localiz.str[800];
            mesTmp = mesTmp + Localiz.str[801] + script2.inviteId + "\n";
            mesTmp = mesTmp + Localiz.str[802] + script2.name + "\n";
            mesTmp = mesTmp + Localiz.str[804] + script2.date + "\n";
            mesTmp = mesTmp + Localiz.str[805] + script2.lastPlayDate + "\n";
            // OK_NG lets the player decline; callBackDeviceToken acts only when OK is pressed.
            GameObject dialogObject = Dialog.start(this.gameObject, -60.0f,
                Dialog.STYLE.OK_NG, mesTmp, "callBackDeviceToken");
        }
        else
        {
            // Any code other than 1 shows one fixed message and leaves takeOverDeviceTokenInviteId
            // as it was.
            GameObject dialogObject = Dialog.start(this.gameObject, -60.0f, Dialog.STYLE.OK, Localiz.str[806]);
        }
    }

    private void callBackDeviceToken(Dialog.BUTTON type)
    {
        if (type == Dialog.BUTTON.OK)
        {
            const string platformString = "";
            // The takeover request pairs the saved invite id with this device's token, platform id
            // and UIID, and its reply goes to recvDeviceTokenTakeOver.
            string inviteIdTemp = takeOverDeviceTokenInviteId;
            string deviceToken = DataManager.Instance.appInfo.deviceToken;
            string platformId = platformString + UtilityProject.getPlatformId();
            string uiid = PluginManager.Instance.getUIID();

            HttpConnectionScriptTakeOverDeviceToken script = new HttpConnectionScriptTakeOverDeviceToken();
            script.initSendData(inviteIdTemp, deviceToken, platformId, uiid);
            HttpConnection.CallBack callback = new HttpConnection.CallBack(recvDeviceTokenTakeOver);
            LayerConnection.ConnectionStart(script, callback);
        }
    }

    private void recvDeviceTokenTakeOver(HttpConnectionScriptBase script)
    {
        HttpConnectionScriptTakeOverDeviceToken script2 = (HttpConnectionScriptTakeOverDeviceToken)script;
        string mesTmp = string.Empty;
        string callBack = null;
        // Only code 1 leads on to the farm through callBackTackOver; code 2 and any other value
        // show a message and stay on this layer.
        switch (script2.successCode)
        {
            case 1: mesTmp = "讀取成功。"; callBack = "callBackTackOver"; break;
            case 2: mesTmp = "不能讀取"; break;
            default: mesTmp = "讀取失敗。"; break;
        }
        GameObject dialogObject = Dialog.start(this.gameObject, -50.0f, Dialog.STYLE.OK, mesTmp, callBack);
    }
}
