/*
 * Screen for inviting and messaging Facebook friends, backed by a FacebookAccessor found among its
 * children. Once the accessor reports an id other than "0", Update sends one request for invite
 * and message counts; the reply copies counts, hide flags and limits into the accessor, removes
 * listed invites, refreshes the buttons and asks for the friend list. After that, Update compares
 * its cached counts with the accessor's every frame and redraws the buttons when either changes. A
 * button is live only while its hide flag is 0 and an id is known; otherwise it is grey and sends
 * nothing.
 */
using UnityEngine;

public class layerSns : LayerBase
{
    private FacebookAccessor facebookAccessor;

    //============================================================
    //^.^ コンポーネントの取得.
    //============================================================
    private void Awake()
    {
        // Awake runs before Start and Update, so the accessor is in place before Update first
        // reads it; Update uses it without a null check, so a FacebookAccessor must exist below
        // this object.
        facebookAccessor = GetComponentInChildren<FacebookAccessor>();
    }

    //============================================================
    //^.^ 初期化処理.
    //============================================================
    private GameObject panelAnchorBottom;
    private GameObject panelAnchorUp;
    private InfoWindow infoWindow;
    /// <summary>
    /// Cached copies of the accessor's counts; Update compares them each frame to notice changes
    /// made by the accessor and redraw the buttons once per change.
    /// </summary>
    private int facebookInviteNum = 0;
    private int facebookMessageNum = 0;
    void Start()
    {
        panelAnchorBottom = base.transform.FindChild("Anchor(Bottom)").gameObject;
        panelAnchorUp = base.transform.FindChild("Anchor(Up)").gameObject;
        ResolutionSupport.entryAnchorBottom(panelAnchorBottom);
        ResolutionSupport.entryAnchorUp(panelAnchorUp);

        // 情報ウィンドウの作成
        GameObject infoWindowObj = (GameObject)Instantiate(Resources.Load("prefabs/Common/CommonInfoWindow"));
        // Parented under the upper anchor so it follows that anchor's resolution adjustment;
        // position, rotation and scale are set afterwards, so they are relative to the anchor.
        infoWindowObj.transform.parent = panelAnchorUp.transform;
        infoWindowObj.transform.localPosition = new Vector3(0f, 379f, -1f);
        infoWindowObj.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        infoWindowObj.transform.localScale = new Vector3(1f, 1f, 1f);
        infoWindow = infoWindowObj.GetComponent<InfoWindow>();
        infoWindow.setText(Localiz.str[834]);
    }

    //============================================================
    //^.^ 招待数通信
    //============================================================
    private void recievedInviteNum(HttpConnectionScriptBase script)
    {
        HttpConnectionScriptGetFacebookInviteNum script2 = (HttpConnectionScriptGetFacebookInviteNum)script;
        // Hide flags and limits are stored on the accessor for its own use; the counts are also
        // copied into this layer's cache so the next Update sees no difference and does not redraw
        // a second time.
        facebookAccessor.facebookInviteNum = script2.inviteNum;
        facebookAccessor.facebookMessageNum = script2.messageNum;
        facebookAccessor.facebookInviteHide = script2.inviteHide;
        facebookAccessor.facebookMessageHide = script2.messageHide;
        facebookAccessor.facebookSearchLimit = script2.searchLimit;
        facebookAccessor.facebookSendLimit = script2.sendLimit;
        facebookAccessor.facebookExcludeLimit = script2.excludeLimit;
        facebookInviteNum = script2.inviteNum;
        facebookMessageNum = script2.messageNum;

        // Listed invites are removed first, then the buttons show the new counts, and only then is
        // the friend list requested.
        facebookAccessor.deleteInviteList(script2.deleteList);
        updateButtonState();

        facebookAccessor.getFacebookFriendList();
    }

    //============================================================
    //^.^ 終了処理.
    //============================================================
    void OnDestroy()
    {
        ResolutionSupport.clearAnchorBottom(panelAnchorBottom);
        ResolutionSupport.clearAnchorUp(panelAnchorUp);

        // Leaving this screen returns the screen sleep timeout to the device's own setting.
        Screen.sleepTimeout = (int)SleepTimeout.SystemSetting;
    }

    //============================================================
    //^.^ 更新処理.
    //============================================================
    private bool firstCheckDataFlag = false;
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            //Androidのみ、端末のBackキーが押されたらシーンをポップ.
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                pushButtonClose();
            }
        }

        // Example: if the accessor lowers facebookInviteNum from 5 to 4, this frame redraws and
        // stores 4, so later frames skip the redraw until the count changes again.
        if (facebookInviteNum != facebookAccessor.facebookInviteNum)
        {
            updateButtonState();
            facebookInviteNum = facebookAccessor.facebookInviteNum;
        }
        if (facebookMessageNum != facebookAccessor.facebookMessageNum)
        {
            updateButtonState();
            facebookMessageNum = facebookAccessor.facebookMessageNum;
        }

        // An id of "0" means none is known yet; the first frame with another id sends the count
        // request with the Facebook id and scoped id, and recievedInviteNum handles the reply.
        if (facebookAccessor.myFacebookId.CompareTo("0") != 0 && !firstCheckDataFlag)
        {
            // Set before sending so the request goes out at most once for this layer, even though
            // the id check passes on every later frame.
            firstCheckDataFlag = true;

            // 招待数取得開始.
            HttpConnectionScriptGetFacebookInviteNum script = new HttpConnectionScriptGetFacebookInviteNum();
            script.initSendData(facebookAccessor.myFacebookId, facebookAccessor.myScopedId);
            HttpConnection.CallBack callback = new HttpConnection.CallBack(recievedInviteNum);
            LayerConnection.ConnectionStart(script, callback);
        }
    }

    private void updateButtonState()
    {
        // Labels are found by full path with GameObject.Find, while the buttons below are found
        // under panelAnchorUp; both sets of paths must match the prefab hierarchy.
        UILabel label1 = GameObject.Find("Facebook/Button(FacebookInvite)/Label").gameObject.GetComponent<UILabel>();
        UILabel label2 = GameObject.Find("Facebook/Button(FacebookMessage)/Label").gameObject.GetComponent<UILabel>();

        UILabel label3 = GameObject.Find("Facebook/Label(InviteNum)").gameObject.GetComponent<UILabel>();
        // Each count sits between two localized pieces, e.g. a count of 3 gives str[827] + "3" +
        // str[820].
        label3.text = Localiz.str[827] + facebookAccessor.facebookInviteNum.ToString() + Localiz.str[820];

        UILabel label4 = GameObject.Find("Facebook/Label(MessageNum)").gameObject.GetComponent<UILabel>();
        label4.text = Localiz.str[827] + facebookAccessor.facebookMessageNum.ToString() + Localiz.str[820];

        GameObject obj1 = panelAnchorUp.transform.FindChild("Facebook/Button(FacebookInvite)").gameObject;
        GameObject obj2 = panelAnchorUp.transform.FindChild("Facebook/Button(FacebookInvite)/Background").gameObject;
        GameObject obj3 = panelAnchorUp.transform.FindChild("Facebook/Button(FacebookMessage)").gameObject;
        GameObject obj4 = panelAnchorUp.transform.FindChild("Facebook/Button(FacebookMessage)/Background").gameObject;

        // A disabled button gets an empty UIButtonMessage.functionName, so a tap sends no message,
        // and the grey sprite and label 822 show that state.
        if (facebookAccessor.facebookInviteHide == 0 && facebookAccessor.myFacebookId.CompareTo("0") != 0)
        {
            label1.text = Localiz.str[821];
            NGUISupport.changeSpriteImage(obj2, "CommonButtonBlue");
            obj1.GetComponent<UIButtonMessage>().functionName = "pushButtonInvite";
        }
        else
        {
            label1.text = Localiz.str[822];
            NGUISupport.changeSpriteImage(obj2, "CommonButtonGray");
            obj1.GetComponent<UIButtonMessage>().functionName = string.Empty;
        }

        if (facebookAccessor.facebookMessageHide == 0 && facebookAccessor.myFacebookId.CompareTo("0") != 0)
        {
            label2.text = Localiz.str[828];
            NGUISupport.changeSpriteImage(obj4, "CommonButtonBlue");
            obj3.GetComponent<UIButtonMessage>().functionName = "pushButtonMessage";
        }
        else
        {
            label2.text = Localiz.str[822];
            NGUISupport.changeSpriteImage(obj4, "CommonButtonGray");
            obj3.GetComponent<UIButtonMessage>().functionName = string.Empty;
        }
    }

    //============================================================
    //^.^ ボタン用コールバック関数.
    //============================================================
    private void pushButtonInvite(GameObject btnObj)
    {
        SoundManager.playSe(SoundManager.SE.OK);

        // The name check limits this flow to taps from the invite button; pushButtonNum tells the
        // accessor which kind of list is open, and "app_non_users" asks for friends who do not use
        // the app.
        if (btnObj.name.CompareTo("Button(FacebookInvite)") == 0)
        {
            facebookAccessor.pushButtonNum = facebookAccessor.BUTTON_TYPE_INVITE;
            facebookAccessor.showFriendList("app_non_users");
        }
    }

    private void pushButtonMessage(GameObject btnObj)
    {
        SoundManager.playSe(SoundManager.SE.OK);

        if (btnObj.name.CompareTo("Button(FacebookMessage)") == 0)
        {
            facebookAccessor.pushButtonNum = facebookAccessor.BUTTON_TYPE_MESSAGE;
            // "app_users" asks for friends who already use the app, the counterpart of the invite
            // list.
            facebookAccessor.showFriendList("app_users");
        }
    }

    private void pushButtonClose()
    {
        SoundManager.playSe(SoundManager.SE.CLOSE);
        // Pops this layer and re-enables the scene beneath it instead of switching to a named
        // scene.
        SceneManager.Instance.changeScenePopWithEnable(true, true);
    }
}
