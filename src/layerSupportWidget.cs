/*
 * Support screen offering a close button, an inquiry web page and a cache reset, run as a small
 * state machine: Update calls whichever state method stateFunction holds, and StateIdle is the
 * resting state. Confirming the cache reset walks through StateShowDialogCacheClearing, which
 * shows a loading dialog and waits 60 frames, then StateCacheClear, which waits for the cache to
 * empty, then StateCacheDownload while ComplateAssetBundleDownloader fetches bundles again. Each
 * path leaves through nowLoadingEnd and back to StateIdle. The saved invite id both labels the
 * screen and goes into the inquiry page address.
 */
using UnityEngine;

public class layerSupportWidget : LayerBase
{
    private bool isAttachedToRentatoId = false;
    private string inviteId = string.Empty;

    private GameObject anchorUp = null;
    private InfoWindow informationWindow = null;

    private ComplateAssetBundleDownloader complateAssetBundleDownloader = null;

    //============================================================
    //^.^ 初期化処理.
    //============================================================
    void Start()
    {
        // The downloader is optional: without it the cache reset still clears the cache but ends
        // with message 799 instead of downloading again.
        complateAssetBundleDownloader = gameObject.GetComponent<ComplateAssetBundleDownloader>();
        if (complateAssetBundleDownloader == null)
        {
            Debug.Log("ComplateAssetBundleDownloader is not found.");
        }

        //招待ID取得
        inviteId = PreviewLabs.PlayerPrefs.GetString("INVITE_ID", string.Empty);

        //アンカーの取得
        anchorUp = transform.FindChild("Anchor(Up)").gameObject;
        if (anchorUp != null)
        {
            ResolutionSupport.entryAnchorUp(anchorUp);
        }

        // 情報ウィンドウの作成
        GameObject informationWindowObj = (GameObject)Instantiate(Resources.Load("prefabs/Common/CommonInfoWindow"));
        // Parented under the upper anchor so it follows resolution changes; the local transform
        // values that follow are therefore relative to the anchor.
        informationWindowObj.transform.parent = anchorUp.transform;
        informationWindowObj.transform.localPosition = new Vector3(0f, 380f, -1f);
        informationWindowObj.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        informationWindowObj.transform.localScale = new Vector3(1f, 1f, 1f);
        informationWindow = informationWindowObj.GetComponent<InfoWindow>();

        //説明文
        informationWindow.setText(Localiz.str[790]);

        //招待IDの取得
        string linkString = string.Empty;
        // An empty invite id changes the description text and disables the Check button with a
        // grey label, so that button is only usable when an id was saved.
        if (inviteId != string.Empty)
        {
            linkString = Localiz.str[791] + inviteId + Localiz.str[792];
        }
        else
        {
            linkString = Localiz.str[793];

            //ボタンのUI ボタン不可にして、文字をグレーにしている
            GameObject.Find("ZaltevikID/Button(Check)").GetComponent<UIButton>().isEnabled = false;
            GameObject.Find("ZaltevikID/Button(Check)/Label").GetComponent<UILabel>().color = Color.gray;
        }

        //招待ID文言表示
        GameObject.Find("ZaltevikID/Label(Description)").GetComponent<UILabel>().text = linkString;

        // Update does nothing while stateFunction is null, so this call is what starts the Android
        // back-key handling.
        SetStateFunction(StateIdle);
    }

    /// <summary>
    /// Each state is a method with no arguments; SetStateFunction swaps it, and the new state runs
    /// from the next Update on.
    /// </summary>
    private delegate void StateFunction();
    private StateFunction stateFunction = null;

    //============================================================
    //^.^ 更新処理.
    //============================================================
    void Update()
    {
        if (stateFunction != null)
        {
            stateFunction();
        }
    }

    //============================================================
    //^.^ 終了処理.
    //============================================================
    void OnDestroy()
    {
        if (anchorUp != null)
        {
            ResolutionSupport.clearAnchorUp(anchorUp);
        }
    }

    //============================================================
    //^.^ 戻るボタンが選ばれた.
    //============================================================
    void OnPushButtonClose()
    {
        SoundManager.playSe(SoundManager.SE.CLOSE);
        SceneManager.Instance.changeScenePopWithEnable(true, true);
    }

    //============================================================
    //^.^ キャッシュ破棄ボタンが選ばれた.
    //============================================================
    void OnPushButtonCacheRepair()
    {
        SoundManager.playSe(SoundManager.SE.OK);

        //「キャッシュを破棄しますか」
        Dialog.start(this.gameObject, -30.0f, Dialog.STYLE.OK_NG, Localiz.str[794],
            "OnCallbackDialogCacheRepairConfirmPrev");
    }

    //============================================================
    //^.^ お問い合わせボタンが選ばれた.
    //============================================================
    void OnPushButtonInquiryPageOpen()
    {
        SoundManager.playSe(SoundManager.SE.OK);

        //ユーザーの名前
        string name = PreviewLabs.PlayerPrefs.GetString("NAME", string.Empty);

        DataManager.Instance.webView.titlName = Localiz.str[795];
        // The page query carries a fixed id of 48, the invite id, the platform id and an app
        // version; inviteId is inserted as read and is empty when none was saved.
        DataManager.Instance.webView.apps = "web";
        //お問い合わせ番号：48
        DataManager.Instance.webView.page = "help_title/contact?" +
            "id=48" +
            "&inviteid=" + inviteId +
            "&platformid=" + UtilityProject.getPlatformId() +
            "&ver=1.2.7";
        DataManager.Instance.webView.buttonClose = true;
        DataManager.Instance.webView.buttonBack = true;
        DataManager.Instance.webView.cookie = false;

        // Disabling the current scene before pushing the web view keeps this layer's buttons
        // inactive while the page is shown.
        SceneManager.Instance.disable();
        SceneManager.Instance.push("sceneWebView");
    }

    //============================================================
    //^.^ キャッシュ破棄確認ダイアログの結果を受け取る.
    //============================================================
    void OnCallbackDialogCacheRepairConfirmPrev(Dialog.BUTTON i_result)
    {
        if (i_result == Dialog.BUTTON.OK)
        {
            //キャッシュを破棄するフローへ
            showDialogWaitStep = WAIT_STEP.START;
            // Step and counter are reset on every confirm, so a second cache reset starts at START
            // and waits the full count again.
            showDialogWaitCounter = 0;
            SetStateFunction(StateShowDialogCacheClearing);
        }
    }

    //============================================================
    //^.^ ステート関数の設定処理.
    //============================================================
    void SetStateFunction(StateFunction i_stateFunction)
    {
        stateFunction = i_stateFunction;
    }

    //============================================================
    //^.^ ステート別の挙動(共通処理).
    //============================================================
    void StateIdle()
    {
        // Only StateIdle polls the back key, so pressing back during a cache reset or download has
        // no effect.
        if (Application.platform == RuntimePlatform.Android)
        {
            //Androidのみ、端末のBackキーが押されたらシーンをポップ.
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                OnPushButtonClose();
            }
        }
    }

    /// <summary>
    /// Sub-steps of StateShowDialogCacheClearing: START and END each take one frame, while WAITING
    /// lasts until the counter runs out.
    /// </summary>
    enum WAIT_STEP
    {
        START = 0,
        WAITING = 1,
        END = 2
    }
    private WAIT_STEP showDialogWaitStep = WAIT_STEP.START;
    private int showDialogWaitCounter = 0;
    //============================================================
    //^.^ キャッシュ破棄開始ダイアログ表示と終了待ち
    //============================================================
    void StateShowDialogCacheClearing()
    {
        switch (showDialogWaitStep)
        {
            case WAIT_STEP.START:
                // The loading indicator started here stays on through the later states and is
                // ended on each path back to StateIdle.
                SceneManager.Instance.nowLoadingStart();
                Dialog.start(this.gameObject, -900.0f, Dialog.STYLE.NONE, Localiz.str[796]);

                //次はダイアログを表示するステップへ 
                showDialogWaitStep = WAIT_STEP.WAITING;
                break;

            case WAIT_STEP.WAITING:
                // The counter climbs from 0 to 60 over 60 frames, and the 61st WAITING frame moves
                // to END, so the dialog is visible for that long before the cache is touched.
                if (showDialogWaitCounter < 60)
                {
                    showDialogWaitCounter++;
                }
                else
                {
                    //キャッシュ破棄の実処理へ
                    showDialogWaitStep = WAIT_STEP.END;
                }
                break;

            case WAIT_STEP.END:
                // When Caching.CleanCache returns false, the reset is abandoned without a message:
                // the dialog and loading indicator close and the screen returns to idle.
                if (!Caching.CleanCache())
                {
                    Dialog.end(this.gameObject);
                    SceneManager.Instance.nowLoadingEnd();
                    SetStateFunction(StateIdle);
                    break;
                }

                //処理待ちへ
                SetStateFunction(StateCacheClear);
                break;
        }
    }

    //============================================================
    //^.^ キャッシュ破棄実処理
    //============================================================
    void StateCacheClear()
    {
        //空き容量 = 最大利用可能容量 ならキャッシュ破棄完了と判定する
        if (Caching.spaceFree == Caching.maximumAvailableDiskSpace)
        {
            //キャッシュ破棄開始通知ダイアログを消す
            Dialog.end(this.gameObject);

            //キャッシュダウンロード
            if (complateAssetBundleDownloader != null)
            {
                // The downloader is launched with this object and then given its finish and cancel
                // messages; from the next frame StateCacheDownload polls it.
                complateAssetBundleDownloader.launchDownloader(this.gameObject);

                //キャッシュ破棄終了通知ダイアログ用のメッセージ登録
                complateAssetBundleDownloader.SetCompletedMessage(Localiz.str[797]);

                //キャッシュ破棄キャンセル通知ダイアログ用のメッセージ登録
                complateAssetBundleDownloader.SetCanceledMessage(Localiz.str[798]);

                //ダウンロード待ち
                SetStateFunction(StateCacheDownload);
            }
            else
            {
                SceneManager.Instance.nowLoadingEnd();
                // Without a downloader the cache stays empty, message 799 is shown and the screen
                // goes back to idle.
                Dialog.start(this.gameObject, -30.0f, Dialog.STYLE.OK, Localiz.str[799]);
                SetStateFunction(StateIdle);
            }
        }
    }

    //============================================================
    //^.^ キャッシュダウンロード待ち
    //============================================================
    void StateCacheDownload()
    {
        //バージョン削除通知ダイアログの処理開始
        if (complateAssetBundleDownloader.HasNewAppVersion())
        {
            // A newer app version reported by the downloader ends the wait at once.
            SceneManager.Instance.nowLoadingEnd();
            SetStateFunction(StateIdle);
        }
        //ダウンロード失敗時
        else if (!complateAssetBundleDownloader.IsDownloadProcess())
        {
            // Otherwise the wait ends as soon as the downloader no longer reports a download in
            // progress, and both exits close loading and return to StateIdle.
            SceneManager.Instance.nowLoadingEnd();
            SetStateFunction(StateIdle);
        }
    }
}
