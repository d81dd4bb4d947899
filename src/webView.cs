/*
 * Hosts a native web view inside a Unity scene, configured by the shared
 * DataManager.Instance.webView settings, and bridges messages between the loaded page and the
 * game. Start builds the title bar, info window and buttons, creates the WebViewObject, wires its
 * load, cookie and message callbacks, copies the session cookie from ConnectionData and loads the
 * first URL. Load start and finish drive a fade-out/fade-in pair of helper objects and a loading
 * layer, while setUrlLog keeps parallel URL and POST histories that the back button walks. Page
 * messages are JSON that callbackIframe routes to SendMessage targets. OnDestroy tears everything
 * down and resets the shared settings for the next web view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Net;

/// <summary>
/// Every public method taking a JSON string can be reached from the page through callbackIframe,
/// which uses SendMessage with a function name chosen by the page.
/// </summary>
public class webView : MonoBehaviour
{
    //表示モード状態
    private const int DISPLAY_MODE_NORMAL = 0;
    private const int DISPLAY_MODE_FULLSCREEN = 1;
    private const int DISPLAY_MODE_SOCIAL = 2;

    public GameObject WebViewObj;
    public WebViewObject myWebview;
    private GameObject anchorUpObj;
    private InfoWindow infoWindow;
    private GameObject _layerNowLoading;

    private GameObject buttonBackObj;
    private GameObject buttonCloseObj;
    private GameObject buttonReloadObj;
    /// <summary>
    /// Frames left during which buttons and Escape are ignored; Update counts it down to 0, and
    /// every handler acts only at 0.
    /// </summary>
    private int touchIgnoreTime;

    private GameObject socialNetwrokFrame;		//SNS表示モード時に表示用

    /// <summary>
    /// Cookie name used both to pick the session value out of ConnectionData's cookie string and as
    /// the name written back to ConnectionData.
    /// </summary>
    private string appCode = "neigh_ja";
    /// <summary>
    /// Last known value of the appCode cookie; setCookieNotification drops other fields carrying
    /// this same value and then replaces it.
    /// </summary>
    private string nowCookie = string.Empty;

    /// <summary>
    /// urlLog and postLog are parallel: entry i in each describes the same page, and the last entry
    /// is the page on screen.
    /// </summary>
    private ArrayList urlLog = new ArrayList();
    private ArrayList postLog = new ArrayList();
    /// <summary>
    /// Set by pushButtonBack so the next setUrlLog call does not append the page it navigated back
    /// to.
    /// </summary>
    private bool urlBackFlag = false;
    /// <summary>
    /// First URL and POST data, reloaded by SessionCheckCallBack when the history is still empty.
    /// </summary>
    private string initUrl = string.Empty;
    private string initPost = string.Empty;

    /// <summary>
    /// One-shot override: when externalSetButtonBack sets it false, the next setUrlLog deletes the
    /// back button, then it returns to true.
    /// </summary>
    private bool backButtonVisibleFlg = true;	//「戻るボタンを表示する・しない」の指定用
    /// <summary>
    /// Starts at -1 so the first setDisplayMode call from Start always applies.
    /// </summary>
    private int displayMode = -1;				//現在の表示モード用

    private GameObject wvFeedIn = null;
    private GameObject wvFeedOut = null;
    /// <summary>
    /// Alpha handed to the fade-out effect; feedOutEffectCallback sets it to 0 and
    /// feedInEffectCallback to 1.
    /// </summary>
    private float baseAlpha;
    private double topMargin;
    private double bottomMargin;
    /// <summary>
    /// Set true by callGachaEffect and callFusionEffect so startLoadCallback skips the loading
    /// layer; no shown line sets it back once it is true.
    /// </summary>
    private bool effectFrameFlag = false;

    // Use this for initialization
    void Start()
    {
        DataManager.WebView webview = DataManager.Instance.webView;
        // Ten frames of input lockout so the tap or key that opened the view cannot also close it.
        touchIgnoreTime = 10;//10フレームだけボタンタッチを無効化する

        //アンカー確保
        anchorUpObj = transform.FindChild("Anchor(Up)").gameObject;
        // Registered with ResolutionSupport here and unregistered in OnDestroy; the title bar,
        // buttons and social frame are all parented under this anchor.
        ResolutionSupport.entryAnchorUp(anchorUpObj);
        socialNetwrokFrame = anchorUpObj.transform.FindChild("socialNetworkingUI").gameObject;


        // 「閉じるボタン」
        if (webview.buttonClose && !webview.fullscreenFlag)
        {
            addButtonClose();
        }
        // 「ページ再読込ボタン」
        if (webview.buttonReload && !webview.fullscreenFlag)
        {
            addButtonReload();
        }
        // TYPE.RED swaps the title bar sprite for its online variant.
        if (webview.type == DataManager.WebView.TYPE.RED)
        {
            enableTitleBarOnline(true);
        }

        // 情報ウィンドウ
        if (!DataManager.Instance.webView.fullscreenFlag)
        {
            GameObject wnd = (GameObject)Instantiate(Resources.Load("prefabs/Common/CommonInfoWindow"));
            wnd.transform.parent = anchorUpObj.transform;
            wnd.transform.localPosition = new Vector3(0, 379, -1.0f);
            wnd.transform.localEulerAngles = new Vector3(0, 0, 0);
            wnd.transform.localScale = new Vector3(1, 1, 1);
            infoWindow = wnd.GetComponent<InfoWindow>();
        }

        //タイトルラベルの設定
        if (DataManager.Instance.webView.fullscreenFlag)
        {
            GameObject gameObject = anchorUpObj.transform.FindChild("Label(Titl)").gameObject;
            GameObject gameObject2 = anchorUpObj.transform.FindChild("Sprite (TitlBar)").gameObject;
            UILabel uilabel = gameObject.GetComponent<UILabel>();
            UISprite sprite = gameObject2.GetComponent<UISprite>();
            uilabel.enabled = false;
            sprite.enabled = false;
        }
        else
        {
            //webViewモードに合わせてタイトルを書き換える
            setTitleString(webview.titlName);
        }


        //webViewオブジェクト作成
        WebViewObj = new GameObject("WebViewObject");
        WebViewObject wvObj = WebViewObj.AddComponent<WebViewObject>();
        myWebview = wvObj;
        // Messages the page sends to the game arrive here and are routed by callbackIframe.
        wvObj.Init((msg) =>
        {
            callbackIframe(msg);
        });
        // Cleared before the load callbacks are attached so the first startLoadCallback creates a
        // loading layer instead of returning early.
        _layerNowLoading = null;
        wvObj.setStartLoadCallback((msg) =>
        {
            startLoadCallback(msg);
        });
        wvObj.setFinishLoadCallback((msg) =>
        {
            finishLoadCallback(msg);
        });
        wvObj.setCookieNotificationCallback((msg) =>
        {
            setCookieNotification(msg);
        });

        //url作成
        string url_apps = webview.apps;
        string url_page = webview.page;
        // A tutorial page replaces the normal page and turns off the back button; pageTutorial is
        // cleared near the end of Start, after addButtonClose has used it to disable the close
        // button.
        if (webview.pageTutorial.CompareTo(string.Empty) != 0)
        {
            url_page = webview.pageTutorial;
            webview.buttonBack = false;		//戻るボタン使用禁止
        }
        // If makeURL yields an empty string, Start returns here: nothing is loaded, no display
        // mode is set and the view is not registered with inAppPurchaseManager.
        string url = UtilityFunction.makeURL(url_apps, url_page);
        if (url.Length <= 0)
        {
            Debug.Log("***** url error");
            return;
        }
        Debug.Log("WebUrl = " + url);

        //LoadURL前のクッキー設定
        if (webview.cookie)
        {
            sharedWebViewCookie();
        }
        webview.cookie = true;

        //初期アクセス情報保持
        initUrl = url;

        //指定URLへのアクセス
        if (DataManager.Instance.webView.postData != string.Empty)
        {
            Debug.Log("post = " + DataManager.Instance.webView.postData);
            wvObj.SetPostData(DataManager.Instance.webView.postData);
            initPost = DataManager.Instance.webView.postData;
            DataManager.Instance.webView.postData = string.Empty;
        }
        wvObj.LoadURL(url);

        //表示モードを設定
        if (DataManager.Instance.webView.fullscreenFlag)
        {
            //全画面状態？
            setDisplayMode(DISPLAY_MODE_FULLSCREEN);
        } else if (DataManager.Instance.webView.socialNetworkFlag)
        {
            //SNSアップロード用WebView？
            setDisplayMode(DISPLAY_MODE_SOCIAL);
        }
        else
        {
            //通常モード？
            setDisplayMode(DISPLAY_MODE_NORMAL);
        }

        //インフォメーションの設定
        setNaviString("Now Loading...");

        webview.pageTutorial = string.Empty;		//チュートリアル初期化

        //webViewオブジェクトの登録
        inAppPurchaseManager.Instance.setWebview(this);

        //webViewオブジェクトの表示
        wvObj.SetVisibility(true);
        // The view starts fully transparent; baseAlpha becomes 1 only in feedInEffectCallback
        // after the first page finishes loading.
        baseAlpha = 0.0f;
        wvObj.SetAlpha(baseAlpha);

    }

    // webView用のクッキー設定
    private void sharedWebViewCookie()
    {
        // クライアント側クッキー 取得
        string uninql_str = ConnectionData.getInstance().getToClientString();
        if (uninql_str == string.Empty)
        {
            return;
        }

        // クッキーオブジェクト作成
        JSONObject cookieObj = new JSONObject(JSONObject.Type.OBJECT);
        string cookie_domain = string.Empty;
        // Example: "appCode=abc; Path=/; domain=d" gives JSON fields for all three, cookie_domain
        // "d" and nowCookie "abc"; spaces are removed from each name, and a bare httponly token is
        // left out of the JSON.
        string[] toClients = uninql_str.Split(';');
        foreach (string toClient in toClients)
        {
            string[] vs = toClient.Split('=');
            if (vs[0] != string.Empty)
            {
                vs[0] = vs[0].Replace(" ", string.Empty);			//「+」対策
                if (vs[0] != "httponly")
                {
                    cookieObj.AddField(vs[0], vs[1]);
                }
                if (vs[0] == "Domain" || vs[0] == "domain")
                {
                    cookie_domain = vs[1];
                }
                if (vs[0] == appCode)
                {
                    nowCookie = vs[1];
                }
            }
        }
        // Falls back to a fixed domain literal when the string carries no Domain or domain field.
        if (cookie_domain == string.Empty)
        {
            cookie_domain = "game.example";
        }

        // webView C++ へクッキーを送信
        setCookie(cookieObj.ToString(), appCode, cookie_domain);
    }


    /// <summary>
    /// Called by the web view when its cookies change; rebuilds ConnectionData's cookie from the
    /// reported string so game HTTP requests share the page's session.
    /// </summary>
    public void setCookieNotification(string cookieSrting)
    {
        if (cookieSrting == string.Empty)
        {
            return;
        }

        // クッキーオブジェクト作成
        JSONObject cookieObj = new JSONObject(JSONObject.Type.OBJECT);
        string[] toClients = cookieSrting.Split(';');
        foreach (string toClient in toClients)
        {
            string[] vs = toClient.Split('=');
            // Tokens without an '=' are skipped here, unlike in sharedWebViewCookie.
            if (vs.Length > 1 && vs[0] != string.Empty)
            {
                vs[0] = vs[0].Replace(" ", string.Empty);			//「+」対策
                if (vs[0] != "httponly")
                {
                    // Fields whose value equals the current nowCookie are dropped unless their
                    // name is appCode; e.g. with nowCookie "abc", "other=abc" is skipped but
                    // "appCode=abc" is kept.
                    if (nowCookie.CompareTo(vs[1]) != 0 || vs[0] == appCode)
                    {
                        cookieObj.AddField(vs[0], vs[1]);
                    }
                }
            }
        }

        //ConnectionDataにクッキー書き込み
        {
            // Value, Path and Domain are looked up by exact key, and a missing key gives an empty
            // string from getByJsonToString.
            Cookie con_cookie = ConnectionData.getInstance().getCookie();
            con_cookie.Name = appCode;
            con_cookie.Value = getByJsonToString(cookieObj, appCode);
            con_cookie.Path = getByJsonToString(cookieObj, "Path");
            con_cookie.Domain = getByJsonToString(cookieObj, "Domain");
            ConnectionData.getInstance().setCookie(con_cookie);

            // Remembered so the next notification filters against the value just stored.
            nowCookie = con_cookie.Value;
        }
    }

    public void setCookie(string cookie, string cookiename, string domain)
    {
        myWebview.SetCookie(cookie, cookiename, domain);
    }

    public void getCookie()
    {
        myWebview.GetCookie();
    }

    // Update is called once per frame
    void Update()
    {
        // Escape is handled only after the lockout frames, and only when the scene manager reports
        // no loading layer or this component has none of its own.
        if (touchIgnoreTime == 0)
        {
            //層画像を表示しているタイミング以外は受け付けない
            if (!SceneManager.Instance.hasLayerNowLoading() || _layerNowLoading == null)
            {
                //KeyCode.Escapeを入力したら	… BACKキー入力判定
                if (Input.GetKeyUp(KeyCode.Escape))
                {
                    // A visible tutorial with its touch guard on, or a nonzero global
                    // touchGuardCount, swallows the key.
                    bool tutorialTouchGuard = false;
                    GameObject tutorialObj = GameObject.Find("Tutorial(Clone)");
                    if (tutorialObj != null)
                    {
                        Tutorial tutorial = tutorialObj.GetComponent<Tutorial>();
                        tutorialTouchGuard = tutorial.isTouchGuard();	//チュートリアルのタッチガードに合わせる
                    }
                    if (DataManager.Instance.touchGuardCount == 0 && !tutorialTouchGuard)
                    {
                        DataManager.WebView webview = DataManager.Instance.webView;
                        //バックボタン…スライド閉じボタンを出すか出さないか判定
                        if (webview.buttonBack)
                        {
                            bool flag = false;
                            if (buttonBackObj != null)
                            {
                                Transform buttonTransform = buttonBackObj.transform.FindChild("Button");
                                if (buttonTransform != null && NGUISupport.getButtonStatus(buttonTransform.gameObject) && urlLog.Count > 1)
                                {
                                    flag = true;		//表示されていてURLログが2件以上残っている
                                }
                            }
                            if (!flag)
                            {
                                pushButtonClose();
                            }
                            else
                            {
                                //戻るボタン有効
                                pushButtonBack();
                            }
                        }
                        else if (webview.buttonClose)
                        {
                            pushButtonClose();
                        }
                    }
                }
            }
        }

        // Decremented after the check, so input is accepted starting on the frame the counter is
        // already 0.
        if (touchIgnoreTime > 0)
        {
            touchIgnoreTime--;
        }
    }

    /// <summary>
    /// Destroys the loading layer, both fade helpers and the native web view object, unregisters
    /// from inAppPurchaseManager and the anchor, then resets the shared settings so the next web
    /// view starts from defaults.
    /// </summary>
    void OnDestroy()
    {
        //演出に使用する待機画面
        if (_layerNowLoading)
        {
            DestroyObject(_layerNowLoading);
            _layerNowLoading = null;
        }
        //Iframe表示フェードイン用
        if (wvFeedIn)
        {
            DestroyObject(wvFeedIn);
            wvFeedIn = null;
        }
        //Iframe表示フェードアウト用（新ページ読み込み時のダミーWebView）
        if (wvFeedOut)
        {
            DestroyObject(wvFeedOut);
            wvFeedOut = null;
        }
        //webViewの参照を解放
        inAppPurchaseManager.Instance.setWebview(null);

        if (WebViewObj != null)
        {
            Destroy(WebViewObj);
            WebViewObj = null;
            myWebview = null;
        }

        ResolutionSupport.clearAnchorUp(anchorUpObj);

        DataManager.WebView webview = DataManager.Instance.webView;
        DataManager.Instance.webView.postData = string.Empty;
        webview.buttonBackCallBack = null;
        webview.buttonCloseCallBack = null;
        webview.fullscreenFlag = false;
        webview.tutorialFlag = false;
        // Resets the cookie flag to true, so the next web view copies the session cookie unless
        // told otherwise.
        webview.cookie = true;							//クッキー設定初期値
        webview.socialNetworkFlag = false;					//social network flag
        webview.type = DataManager.WebView.TYPE.NORMAL; //タイトルバー
    }

    /// <summary>
    /// Counterpart of sceneInterrupted: shows the native view again, restores the social frame only
    /// in social mode, and resumes the loading layer.
    /// </summary>
    public void sceneActivated()
    {
        if (myWebview)
        {
            myWebview.enabled = true;
            myWebview.SetVisibility(true);
            socialNetwrokFrame.SetActive(false);
            if (DataManager.Instance.webView.socialNetworkFlag)
            {
                socialNetwrokFrame.SetActive(true);
            }
            if (_layerNowLoading)
            {
                LayerNowLoading layerNowLoading = _layerNowLoading.GetComponent<LayerNowLoading>() as LayerNowLoading;
                layerNowLoading.enabled = true;
            }
        }
    }

    /// <summary>
    /// Hides and disables the native view, the social frame and the loading layer while another
    /// scene or a session check is in front.
    /// </summary>
    public void sceneInterrupted()
    {
        if (myWebview)
        {
            myWebview.SetVisibility(false);
            myWebview.enabled = false;
            socialNetwrokFrame.SetActive(false);
            if (_layerNowLoading)
            {
                LayerNowLoading layerNowLoading = _layerNowLoading.GetComponent<LayerNowLoading>() as LayerNowLoading;
                layerNowLoading.enabled = false;
            }
        }
    }




    /// <summary>
    /// If a loading layer already exists, the whole callback returns early, so that load gets no
    /// new fade-out and the back button is left as it was.
    /// </summary>
    public void startLoadCallback(string url)
    {
        // 層画像
        if (_layerNowLoading)
        {
            Debug.Log("Unity webView startLoadCallback _layerNowLoading no null!");
            return;
        }

        // The loading layer sits at z -849 with its backdrop turned off; it is skipped while
        // effectFrameFlag is set.
        if (!effectFrameFlag)
        {
            string prefabName = "prefabs/layers/layerNowLoading";
            _layerNowLoading = Instantiate(Resources.Load(prefabName)) as GameObject;
            _layerNowLoading.GetComponent<LayerNowLoading>().setPosZ(-849.0f);

            LayerNowLoading layerNowLoading = _layerNowLoading.GetComponent<LayerNowLoading>();
            layerNowLoading.setBackdroundEnabled(false);

            effectFrameFlag = false;
        }

        DataManager.WebView webview = DataManager.Instance.webView;
        // The back button is disabled for the duration of the load and re-enabled in
        // feedInEffectCallback.
        if (webview.buttonBack && !webview.fullscreenFlag)
        {
            enableButtonBack(false);		//戻るボタン無効
        }

        // Any previous fade-out is replaced; the new one starts from the current baseAlpha and
        // reports back through feedOutEffectCallback.
        if (wvFeedOut)
        {
            DestroyObject(wvFeedOut);
            wvFeedOut = null;
        }
        wvFeedOut = new GameObject("webViewFeedOutEffect");
        webViewFeedOutEffect wvEffectFeedOut = wvFeedOut.AddComponent<webViewFeedOutEffect>();
        wvEffectFeedOut.init(this, baseAlpha, (msg) =>
        {
            feedOutEffectCallback(msg);
        });

    }

    /// <summary>
    /// End of a fade-out: removes the helper and leaves the view at alpha 0 until the fade-in
    /// completes.
    /// </summary>
    public void feedOutEffectCallback(string hoge)
    {
        if (wvFeedOut)
        {
            DestroyObject(wvFeedOut);
            wvFeedOut = null;
        }
        WebViewObject wvObj = myWebview;
        if (wvObj)
        {
            baseAlpha = 0.0f;
            wvObj.SetAlpha(baseAlpha);
        }
    }

    public void finishLoadCallback(string url)
    {
        // A fade-out still running when loading finishes is destroyed here, so only the fade-in
        // remains active.
        if (wvFeedIn)
        {
            DestroyObject(wvFeedIn);
            wvFeedIn = null;
        }
        if (wvFeedOut)
        {
            webViewFeedOutEffect wvEffectFeedOut = wvFeedOut.AddComponent<webViewFeedOutEffect>();
            wvEffectFeedOut.sendCallback();	//コールバックを止める
            DestroyObject(wvFeedOut);
            wvFeedOut = null;
        }
        // The fade-in reports completion to feedInEffectCallback.
        wvFeedIn = new GameObject("webViewFeedInEffect");
        webViewFeedInEffect wvEffectFeedIn = wvFeedIn.AddComponent<webViewFeedInEffect>();
        wvEffectFeedIn.init(this, (msg) =>
        {
            feedInEffectCallback(msg);
        });
    }

    /// <summary>
    /// baseAlpha 1 makes the next load's fade-out start from opaque; this also re-enables the back
    /// button and removes the loading layer created in startLoadCallback.
    /// </summary>
    public void feedInEffectCallback(string hoge)
    {
        baseAlpha = 1.0f;

        DataManager.WebView webview = DataManager.Instance.webView;
        if (webview.buttonBack && !webview.fullscreenFlag)
        {
            enableButtonBack(true);		//戻るボタン有効
        }
        if (wvFeedIn)
        {
            DestroyObject(wvFeedIn);
            wvFeedIn = null;
        }
        if (_layerNowLoading)
        {
            DestroyObject(_layerNowLoading);
            _layerNowLoading = null;
        }
    }




    // webView用閉じるボタンを追加
    public void addButtonClose()
    {
        // Never adds a close button in fullscreen; the button is parented to the anchor at z -2.
        if (DataManager.Instance.webView.fullscreenFlag)
        {
            return;
        }
        string prefabName = "prefabs/layers/layerWebView/parts/webViewButtonClose";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prefabName));
        obj.transform.parent = anchorUpObj.transform;
        obj.transform.localPosition = new Vector3(0, 0, -2);
        obj.transform.localScale = new Vector3(1, 1, 1);
        buttonCloseObj = obj;

        DataManager.WebView webview = DataManager.Instance.webView;
        // When Start calls this, pageTutorial is still set for tutorial pages, so the close button
        // starts disabled there.
        if (webview.pageTutorial.CompareTo(string.Empty) != 0)
        {
            GameObject pButtonObj = obj.transform.FindChild("Button").gameObject;
            NGUISupport.ButtonEnable(pButtonObj, false);
        }
    }

    // webView用戻るボタンを追加
    public void addButtonBack()
    {
        // Same layout as the close button; reached through createBackButton whenever setUrlLog or
        // externalSetButtonBack asks for the button.
        if (DataManager.Instance.webView.fullscreenFlag)
        {
            return;
        }
        string prefabName = "prefabs/layers/layerWebView/parts/webViewButtonBack";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prefabName));
        obj.transform.parent = anchorUpObj.transform;
        obj.transform.localPosition = new Vector3(0, 0, -2);
        obj.transform.localScale = new Vector3(1, 1, 1);
        buttonBackObj = obj;

        DataManager.WebView webview = DataManager.Instance.webView;
        if (webview.pageTutorial.CompareTo(string.Empty) != 0)
        {
            GameObject pButtonObj = obj.transform.FindChild("Button").gameObject;
            NGUISupport.ButtonEnable(pButtonObj, false);
        }
    }

    /// <summary>
    /// Page message such as {"flag":"true"}: only the exact string "true" shows the button. The
    /// flag is also stored in backButtonVisibleFlg so the next setUrlLog keeps or deletes the
    /// button, and in the shared buttonBack setting.
    /// </summary>
    public void externalSetButtonBack(string dataStr)
    {
        if (dataStr == string.Empty)
        {
            return;
        }
        JSONObject _json = new JSONObject(dataStr);
        string num = getByJsonToString(_json, "flag");				//文字列に変換する
        bool sendFlag = (num == "true") ? true : false;			//true/false変換
        if (sendFlag)
        {
            createBackButton();
        } else
        {
            deleteBackButton();
        }
        backButtonVisibleFlg = sendFlag;
        DataManager.Instance.webView.buttonBack = sendFlag;
    }

    public void destroyButtonBack()
    {
        if (buttonBackObj)
        {
            DestroyObject(buttonBackObj);
            buttonBackObj = null;
        }
    }

    // webView用再読込ボタンを追加
    public void addButtonReload()
    {
        // The reload button sits 90 units left of the close button's position.
        string prefabName = "prefabs/layers/layerWebView/parts/webViewButtonReload";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prefabName));
        obj.transform.parent = anchorUpObj.transform;
        obj.transform.localPosition = new Vector3(-90.0f, 0, -2);
        obj.transform.localScale = new Vector3(1, 1, 1);
        buttonReloadObj = obj;
    }

    /// <summary>
    /// Does nothing if the button was never created; the flag's JSON text is compared with "true",
    /// so a JSON boolean true enables and any other value disables.
    /// </summary>
    public void enableButtonCloseCall(string dataStr)
    {
        if (buttonCloseObj == null)
        {
            return;
        }
        JSONObject _json = new JSONObject(dataStr);
        JSONObject num = getByJsonToJSONObject(_json, "flag");	//文字列に変換する
        bool sendFlag = (num.ToString() == "true") ? true : false;//true/false変換
        enableButtonClose(sendFlag);
    }

    public void enableButtonBackCall(string dataStr)
    {
        if (buttonBackObj == null)
        {
            return;
        }
        JSONObject _json = new JSONObject(dataStr);
        JSONObject num = getByJsonToJSONObject(_json, "flag");	//文字列に変換する
        bool sendFlag = (num.ToString() == "true") ? true : false;//true/false変換
        enableButtonBack(sendFlag);
    }

    public void enableButtonReloadCall(string dataStr)
    {
        Debug.Log("enableButtonReloadCall dataStr=" + dataStr);
        if (buttonReloadObj == null)
        {
            return;
        }
        JSONObject _json = new JSONObject(dataStr);
        JSONObject num = getByJsonToJSONObject(_json, "flag");	//文字列に変換する
        bool sendFlag = (num.ToString() == "true") ? true : false;//true/false変換
        enableButtonReload(sendFlag);
    }

    public void enableButtonClose(bool flag)
    {
        if (buttonCloseObj != null)
        {
            GameObject buttonObj = buttonCloseObj.transform.FindChild("Button").gameObject;
            NGUISupport.ButtonEnable(buttonObj, flag);
        }
    }

    public void enableButtonBack(bool flag)
    {
        if (buttonBackObj != null)
        {
            GameObject buttonObj = buttonBackObj.transform.FindChild("Button").gameObject;
            NGUISupport.ButtonEnable(buttonObj, flag);
        }
    }

    public void enableButtonReload(bool flag)
    {
        if (buttonReloadObj != null)
        {
            GameObject buttonObj = buttonReloadObj.transform.FindChild("Button").gameObject;
            NGUISupport.ButtonEnable(buttonObj, flag);
        }
    }

    /// <summary>
    /// Switches between the normal and online title bar sprites and forces the sprite scale to
    /// 640x82.
    /// </summary>
    public void enableTitleBarOnline(bool flag)
    {
        string titleBarSpriteName = "CommonTitleBar";
        if (flag)
        {
            titleBarSpriteName = "CommonTitleBarOnline";
        }
        GameObject sprite = anchorUpObj.transform.FindChild("Sprite (TitlBar)").gameObject;
        NGUISupport.changeSpriteImage(sprite, titleBarSpriteName);
        sprite.transform.localScale = new Vector3(640, 82, 1);
    }

    /// <summary>
    /// The getByJsonTo* helpers return a default (empty string, null, 0) when GetField yields
    /// nothing, so a missing key never selects a branch by itself.
    /// </summary>
    public string getByJsonToString(JSONObject json, string fieldname)
    {
        JSONObject _json = json.GetField(fieldname);
        if (!_json)
        {
            return string.Empty;
        }
        return _json.str;
    }
    public JSONObject getByJsonToJSONObject(JSONObject json, string fieldname)
    {
        JSONObject _json = json.GetField(fieldname);
        if (!_json)
        {
            return null;
        }
        return _json;
    }
    public int getByJsonToInteger(JSONObject json, string fieldname)
    {
        JSONObject _json = json.GetField(fieldname);
        if (!_json)
        {
            return 0;
        }
        return (int)_json.n;
    }
    public float getByJsonToFloat(JSONObject json, string fieldname)
    {
        JSONObject _json = json.GetField(fieldname);
        if (!_json)
        {
            return 0;
        }
        return (float)_json.n;
    }


    //複数のwebView呼出しパターンに対応した呼出し先判定
    public void callbackIframe(string msg)
    {

        // Unity's overloaded == reports a destroyed component as null, so native callbacks
        // arriving after destruction stop here.
        if (this == null)
        {
            return;
        }
        JSONObject json = new JSONObject(WWW.UnEscapeURL(msg));

        string __FIND_PATH__ = getByJsonToString(json, "__FIND_PATH__");
        string __GAME_OBJECT_NAME__ = getByJsonToString(json, "__GAME_OBJECT_NAME__");
        string __FUNCTION_NAME__ = getByJsonToString(json, "__FUNCTION_NAME__");
        // Backslashes are stripped from all three names before they are used.
        __FIND_PATH__ = __FIND_PATH__.Replace("\\", string.Empty);
        __GAME_OBJECT_NAME__ = __GAME_OBJECT_NAME__.Replace("\\", string.Empty);
        __FUNCTION_NAME__ = __FUNCTION_NAME__.Replace("\\", string.Empty);

        //Values用パラメータ定義
        string values = string.Empty;
        //用意されていたらパースして次ページに渡す構造　Valiable(string)用
        if (json.HasField("__VALUES__"))
        {
            JSONObject _json = getByJsonToJSONObject(json, "__VALUES__");
            values = _json.ToString();
        }

        GameObject obj = null;
        // An empty path selects no object, which leads to the shared-callback branch below.
        if (__FIND_PATH__ == string.Empty)
        {
        }
        else if (__FIND_PATH__ == "./")
        {
            if (__GAME_OBJECT_NAME__ == "inapp")
            {
                inAppPurchaseManager inapp = inAppPurchaseManager.Instance;
                obj = inapp.gameObject;
            }
            else
            {
                obj = gameObject;
            }
        }
        else if (__FIND_PATH__.IndexOf("/") == 0)
        {
            obj = GameObject.Find(__GAME_OBJECT_NAME__);
        }
        else
        {
            // Any other path looks for a direct child of this object with that name.
            Transform tr = this.gameObject.transform.FindChild(__GAME_OBJECT_NAME__);
            if (tr)
            {
                obj = tr.gameObject;
            }
        }

        if (obj != null)
        {
            // Non-inapp targets that are inactive, or whose immediate parent is inactive, silently
            // drop the message.
            if (__GAME_OBJECT_NAME__ != "inapp")
            {
                if (!(bool)obj.activeSelf)
                {
                    return;
                }
                if (obj.transform.parent != null)
                {
                    if (!(bool)obj.transform.parent.gameObject.activeSelf)
                    {
                        return;
                    }
                }
            }
            if (values.Equals(string.Empty))
            {
                obj.SendMessage(__FUNCTION_NAME__);
            }
            else
            {
                obj.SendMessage(__FUNCTION_NAME__, values);
            }
        }
        else
        {
            //元々の仕様と同様の動作
            if (DataManager.Instance.webView.callBack != null)
            {
                DataManager.Instance.webView.callBack(values);
                DataManager.Instance.webView.callBack = null;
                DataManager.Instance.webView.buttonCloseCallBack = null;
                touchIgnoreTime = 0;
                pushButtonClose();
            }
        }
    }


    /// <summary>
    /// Destroys the native view first, then replaces this scene with the requested one, passing
    /// "arg" through sceneChangeArg.
    /// </summary>
    public void scenePush(string msg)
    {
        JSONObject json = new JSONObject(WWW.UnEscapeURL(msg));
        string scene = getByJsonToString(json, "scene");
        string arg = getByJsonToString(json, "arg");
        Destroy(WebViewObj);
        WebViewObj = null;
        myWebview = null;
        DataManager.Instance.webView.sceneChangeArg = arg;
        SceneManager.Instance.changeScenePopWithPush(scene, true, true);
    }

    /// <summary>
    /// Unlike scenePush, keeps the web view and pushes the new scene on top with this scene
    /// disabled.
    /// </summary>
    public void callbackScenePush(string msg)
    {
        JSONObject json = new JSONObject(WWW.UnEscapeURL(msg));
        string scene = getByJsonToString(json, "scene");
        string arg = getByJsonToString(json, "arg");
        DataManager.Instance.webView.sceneChangeArg = arg;
        SceneManager.Instance.changeSceneDisableWithPush(scene, true, true);
    }

    /// <summary>
    /// Plays the close sound and closes only when the input lockout has run out.
    /// </summary>
    public void pushButtonClose()
    {
        if (touchIgnoreTime == 0)
        {
            SoundManager.playSe(SoundManager.SE.CLOSE, 1.0f);
            suicide();
        }
    }

    /// <summary>
    /// Destroys the native view, pops back to the previous scene, then runs buttonCloseCallBack
    /// once and clears it.
    /// </summary>
    public void suicide()
    {
        Destroy(WebViewObj);
        WebViewObj = null;
        myWebview = null;
        SceneManager.Instance.changeScenePopWithEnable(true, true);
        if (DataManager.Instance.webView.buttonCloseCallBack != null)
        {
            DataManager.Instance.webView.buttonCloseCallBack();
            DataManager.Instance.webView.buttonCloseCallBack = null;
        }
    }

    /// <summary>
    /// Index of the previous page: Count minus 2, clamped to 0; e.g. 3 entries give index 1.
    /// </summary>
    private int getUrlLogCount()
    {
        int count = urlLog.Count - 2;		//現在のページ分を差し引く
        if (count < 0)
        {
            return 0;
        }
        return count;
    }

    public void pushButtonBack()
    {
        if (touchIgnoreTime != 0)
        {
            return;
        }
        SoundManager.playSe(SoundManager.SE.BACK, 1.0f);

        // With a back callback set, back closes the view like suicide but runs buttonBackCallBack
        // once instead of buttonCloseCallBack.
        if (DataManager.Instance.webView.buttonBackCallBack != null)
        {
            Destroy(WebViewObj);
            WebViewObj = null;
            myWebview = null;
            SceneManager.Instance.changeScenePopWithEnable(true, true);
            DataManager.Instance.webView.buttonBackCallBack();
            DataManager.Instance.webView.buttonBackCallBack = null;
            return;
        }

        if (WebViewObj)
        {
            //履歴から URLを取得
            int count = getUrlLogCount();
            // Needs at least two entries: the current page and one to return to.
            if (urlLog.Count < 2)
            {
                return;
            }

            //一つ前のページに戻る
            string url = (string)(urlLog[count]);
            string post = (string)(postLog[count]);
            if (url.CompareTo(string.Empty) != 0)
            {

                if (post != string.Empty)
                {
                    myWebview.SetPostData(post);
                }
                myWebview.LoadURL(url);

                //URL入れ替え
                urlLog.RemoveAt(count + 1);
                postLog.RemoveAt(count + 1);

                //LoadURL()がコールされたときに、URLログが自動で入らないように
                urlBackFlag = true;
            }
        }
    }

    public void pushButtonReload()
    {
        if (touchIgnoreTime == 0)
        {
            SoundManager.playSe(SoundManager.SE.OK, 1.0f);
            if (WebViewObj)
            {
                WebViewObject wvObj = myWebview;
                // Reload is asked of the page's own script rather than done natively, and runs
                // only if the page defines $.reload.
                wvObj.EvaluateJS("$.reload();");
            }
        }
    }


    public void playSE(string dataStr)
    {
        // The numeric "id" is cast straight to SoundManager.SE.
        JSONObject _json = new JSONObject(dataStr);
        JSONObject num = getByJsonToJSONObject(_json, "id");
        int id = (int)num.n;
        SoundManager.playSe((SoundManager.SE)id, 1.0f);
    }

    public void playBGM(string dataStr)
    {
        JSONObject _json = new JSONObject(dataStr);
        int id = getByJsonToInteger(_json, "id");
        bool useSe;
        // A nonzero "usePackage" selects the third playBgm argument as true.
        if (getByJsonToInteger(_json, "usePackage") == 0)
        {
            useSe = false;
        } else
        {
            useSe = true;
        }
        SoundManager.playBgm((SoundManager.BGM)id, 1.0f, useSe);
    }

    public void chagneBGM(string dataStr)
    {
        JSONObject _json = new JSONObject(dataStr);

        int id = getByJsonToInteger(_json, "id");
        // A missing "fadeTime" reads as 0.
        float fadeTime = getByJsonToFloat(_json, "fadeTime");
        SoundManager.nextBgm((SoundManager.BGM)id, fadeTime);
    }




    public void setNavi(string dataStr)
    {
        JSONObject _json = new JSONObject(dataStr);
        JSONObject num = getByJsonToJSONObject(_json, "info");
        // The "info" text arrives percent-encoded and is decoded before display.
        string ss = System.Uri.UnescapeDataString(num.str);		//文字列に変換
        setNaviString(ss);
    }

    private object[] StringToArray(
            string input, string separator, System.Type type)
    {
        string[] splitArray = input.Split(
                separator.ToCharArray(),
                System.StringSplitOptions.RemoveEmptyEntries);
        object[] resultArray = new object[splitArray.Length];
        for (int i = 0; i < splitArray.Length; i++)
        {
            resultArray[i] = System.Convert.ChangeType(splitArray[i], type);
        }
        return null;
    }
    /// <summary>
    /// Silent no-op when there is no info window, as in fullscreen.
    /// </summary>
    public void setNaviString(string str)
    {
        if(infoWindow)
        {
            infoWindow.setText(str);
        }
    }

    public string getNaviString()
    {
        if (!infoWindow)
        {
            return string.Empty;
        }
        return infoWindow.getText();

    }

    public void setTitle(string dataStr)
    {
        JSONObject _json = new JSONObject(dataStr);
        string str = getByJsonToString(_json, "title");
        // The title also arrives percent-encoded.
        str = System.Uri.UnescapeDataString(str);
        setTitleString(str);
    }

    /// <summary>
    /// Writes the same text to the title label and its shadow label so they stay in step.
    /// </summary>
    public void setTitleString(string title)
    {
        GameObject obj = anchorUpObj.transform.FindChild("Label(Titl)").gameObject;
        UILabel titleLabel = obj.GetComponent<UILabel>();
        titleLabel.text = title;
        obj = anchorUpObj.transform.FindChild("Label(TitlShadow)").gameObject;
        titleLabel = obj.GetComponent<UILabel>();
        titleLabel.text = title;
    }

    public void changeTutorialSuccess(string str)
    {
        Debug.Log("changeTutorialSuccess str=" + str);
        JSONObject _json = new JSONObject(str);
        JSONObject num = getByJsonToJSONObject(_json, "flag");	//取得
        // Read as a JSON boolean through .b and stored in the shared tutorialSuccess setting.
        bool flag = num.b;//true/false取得
        DataManager.Instance.webView.tutorialSuccess = flag;			//true/false変換
    }



    public void callGachaEffect(string status)
    {
        // Suppresses the loading layer for later loads and removes the current one before pushing
        // the gacha scene with status passed through sceneChangeArg.
        effectFrameFlag = true;
        if (_layerNowLoading)
        {
            Destroy(_layerNowLoading);
            _layerNowLoading = null;
        }
        DataManager.Instance.webView.sceneChangeArg = status;
        SceneManager.Instance.changeSceneDisableWithPush("SceneGachaReceipt", true, true);
    }


    public void callHallOfFame(string horseID)
    {
        // Passes the ID through sceneChangeArg and pushes the scene on top, keeping the web view
        // alive underneath.
        DataManager.Instance.webView.sceneChangeArg = horseID;
        SceneManager.Instance.changeSceneDisableWithPush("SceneHallOfFame", true, true);

    }


    /// <summary>
    /// Same sequence as callGachaEffect, but pushes the merge scene.
    /// </summary>
    public void callFusionEffect(string status)
    {
        effectFrameFlag = true;
        if (_layerNowLoading)
        {
            Destroy(_layerNowLoading);
            _layerNowLoading = null;
        }
        DataManager.Instance.webView.sceneChangeArg = status;
        SceneManager.Instance.changeSceneDisableWithPush("SceneGachaMerge", true, true);
    }



    /// <summary>
    /// Page report {"url","data",...} for each navigation: appends the URL and its POST data unless
    /// the report follows a back navigation or repeats the last URL, so a reload adds nothing.
    /// </summary>
    public void setUrlLog(string urlData)
    {
        if(urlLog == null)
        {
            return;
        }

        if (urlBackFlag)
        {
            urlBackFlag = false;
        }
        else
        {
            JSONObject _json = new JSONObject(urlData);
            string url = getByJsonToString(_json, "url");
            string newMethod = getByJsonToString(_json, "newMethod");
            string post = getByJsonToString(_json, "data");
            int count = urlLog.Count - 1;
            string pageUrl = string.Empty;
            if (count >= 0)
            {
                pageUrl = (string)urlLog[count];
            }
            if (pageUrl != url)
            {
                urlLog.Add(url);
                postLog.Add(post);
            }
        }

        // Back button rule: forced off once after externalSetButtonBack(false); otherwise, when
        // back is allowed, always shown with a back callback, else shown only with two or more
        // history entries.
        if (backButtonVisibleFlg == true)
        {
            //「戻るボタン」ログを1枚減らしたので判定を変更（2009/10/23）
            if (DataManager.Instance.webView.buttonBack)
            {
                if (DataManager.Instance.webView.buttonBackCallBack != null)
                {
                    //コールバック指定がある場合は常に有効
                    createBackButton();
                }
                else
                {
                    int count = urlLog.Count;
                    if (2 <= count)
                    {
                        createBackButton();
                    }
                    else
                    {
                        deleteBackButton();
                    }
                }
            }
        }
        else
        {
            //強制非表示
            deleteBackButton();
        }

        // The override lasts for one report only.
        backButtonVisibleFlg = true;
    }


    /// <summary>
    /// Only creates the button when it is absent, so repeated calls never stack duplicates.
    /// </summary>
    private void createBackButton()
    {
        if (buttonBackObj == null)
        {
            addButtonBack();
        }
    }

    private void deleteBackButton()
    {
        if (buttonBackObj != null)
        {
            destroyButtonBack();
        }
    }


    /// <summary>
    /// Starts a session check over HTTP and hides the web view until SessionCheckCallBack runs.
    /// </summary>
    public void sessionConnectionStart()
    {
        Debug.Log("webview sessionConnectionStart success");

        // 通信開始 セッション確認
        HttpConnection hc = LayerConnection.CreateSessionConnection(
            new HttpConnection.CallBack(this.SessionCheckCallBack));

        LayerConnection.ConnectionStart(hc);

        sceneInterrupted();
    }


    /// <summary>
    /// Clears the whole scene stack and starts over from the title scene.
    /// </summary>
    private void gotoTitle()
    {
        // トップに戻る
        SceneManager.Instance.popAll();
        SceneManager.Instance.push("SceneTitle");

    }

    /// <summary>
    /// Shows the view again; on "success" it copies the cookie again and reloads the current page
    /// (the last history entry, or the initial URL and POST data if the history is empty); on
    /// "no_data" it closes; any other result leaves the page as it is.
    /// </summary>
    public void SessionCheckCallBack(HttpConnectionScriptBase script)
    {
        sceneActivated();

        HttpConnectionScriptSessionAuth script_session = (HttpConnectionScriptSessionAuth)script;
        string _resultString = script_session._resultString;
        if (_resultString.CompareTo("success") == 0)
        {
            Debug.Log("webview SessionCheckCallBack success");
            sharedWebViewCookie();
            string url = initUrl;
            string post = initPost;
            int count = urlLog.Count;
            if (count > 0)
            {
                url = (string)urlLog[count - 1];
                post = (string)postLog[count - 1];
            }
            if (post != string.Empty)
            {
                myWebview.SetPostData(post);
            }
            myWebview.LoadURL(url);
        }
        if (_resultString.CompareTo("no_data") == 0)
        {
            suicide();
        }
    }

    //webViewオブジェクトを返す
    public static WebViewObject getWebViewObject()
    {
        GameObject webview = GameObject.Find("WebViewObject");
        if (webview != null)
        {
            WebViewObject wv = webview.GetComponent<WebViewObject>() as WebViewObject;
            if (wv != null)
            {
                return wv;
            }
        }
        return null;
    }

    //スリープ設定
    public void setSleepNever()
    {
        UtilityFunction.setSleepNever();
    }

    //スリープ設定をデフォルトに戻す
    public void setSleepDefault()
    {
        UtilityFunction.setSleepDefault();
    }

    //webView表示モード切替
    public void changeDisplayMode(string str)
    {
        JSONObject _json = new JSONObject(str);
        int mode = getByJsonToInteger(_json, "mode");
        setDisplayMode(mode);
    }

    // 表示モード切替
    private void setDisplayMode(int mode)
    {
        // Repeating the current mode is ignored; otherwise margins, the social frame and both
        // shared flags are reset before the new mode applies, so a value outside 0-2 leaves zero
        // margins with both flags off.
        if (displayMode == mode)
        {
            //モードが変わらない場合は何もしない
            return;
        }

        topMargin = 0;
        bottomMargin = 0;
        socialNetwrokFrame.SetActive(false);
        DataManager.Instance.webView.socialNetworkFlag = false;
        DataManager.Instance.webView.fullscreenFlag = false;

        switch (mode)
        {
            case DISPLAY_MODE_NORMAL:			//通常モード
                // Top margin covers the 124-unit title bar plus the status bar, in native units;
                // e.g. status bar 40 and CameraScale 2 give floor(164/2) = 82.
                topMargin = System.Math.Floor((124 + ResolutionSupport.getStatusBarHeight()) / ResolutionSupport.Instance().CameraScale);
                break;
            case DISPLAY_MODE_FULLSCREEN:		//全画面モード
                DataManager.Instance.webView.fullscreenFlag = true;
                topMargin = System.Math.Floor((ResolutionSupport.getStatusBarHeight()) / ResolutionSupport.Instance().CameraScale);
                break;
            case DISPLAY_MODE_SOCIAL:			//SNSモード
                DataManager.Instance.webView.socialNetworkFlag = true;
                // Screen height in 640-wide layout units, capped at 1136, minus 500; e.g. a
                // 640x1136 screen gives 1136 - 500 = 636, and CameraScale 2 gives a bottom margin
                // of 318.
                float height = 640f / Screen.width * Screen.height;
                if (height > 1136)
                {
                    height = 1136;
                }
                height -= 500;	//初期値がSNSフレームの高さ
                topMargin = System.Math.Floor((124 + ResolutionSupport.getStatusBarHeight()) / ResolutionSupport.Instance().CameraScale);
                bottomMargin = System.Math.Floor(height / ResolutionSupport.Instance().CameraScale);
                socialNetwrokFrame.SetActive(true);
                break;
        }
        // Margins are pushed only while the native view exists; displayMode is updated regardless.
        if (myWebview)
        {
            myWebview.SetMargins(0, (int)topMargin, 0, (int)bottomMargin);
        }

        displayMode = mode;
    }

    //強制リロード（GamePlay向け）
    public void forceReload()
    {
        // Same page-script reload as the reload button, but without the lockout check or sound,
        // and it needs myWebview to be set.
        WebViewObject wvObj = myWebview;
        wvObj.EvaluateJS("$.reload();");
    }

}
