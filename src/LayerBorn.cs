/*
 * Plays the birth scene for a foal and takes the player through naming it. Start requests the
 * foal's data and prepares the world root and camera, and recvHorseInfo spawns the foal and stable
 * and opens the first message. From then on, Update runs a step machine on commentStep. It moves
 * forward when a message window reports back through callBackComment, when the naming panel
 * reports through inputCallBack, or when next is called. The naming result decides the end: 0 and
 * -1 close the scene, and 100 shows the limit message and leads to a web page.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class LayerBorn : LayerBase {
    /// <summary>
    /// Taken from the received status; also passed to the naming panel and the stabling dialog.
    /// </summary>
    public int horseId = -1;
    public string ownerName = string.Empty;
    public string horseName = string.Empty;
    /// <summary>
    /// Indexed by status.Sex, so only 0 and 1 are valid.
    /// </summary>
    private string[] sexStr = { Localiz.str[231], Localiz.str[232] };
    /// <summary>
    /// Result code from the naming panel; it stays -1 until inputCallBack runs.
    /// </summary>
    private int inputRetCode = -1;
    /// <summary>
    /// True only when the server sends "1". It decides between the extension offer and the direct
    /// foal page when the limit is reached.
    /// </summary>
    private bool extensionFlag = false;

    /// <summary>
    /// The "born" object under "World". The foal, stable and particle effect are all parented here,
    /// so OnDestroy removes them with one Destroy.
    /// </summary>
    private GameObject world;				//! ワールド
    private GameObject camera3D;
    private GameObject panelAnchorBottom = null;
    private GameObject panelAnchorUp = null;

    //! 内部パラメータ
    private SuperCamera superCamera = null;
    private GameObject commentObj;
    private Comment comment;
    private BornInput input;
    private GameObject inputObj;
    private GameObject infoStablingObj;
    private UILabel nameLabel;
    /// <summary>
    /// Crown name and slot, received with the horse data and again in recvEponymName, then handed
    /// to BornInput.
    /// </summary>
    private string eponym;
    private int eponymPos;
    private string parentName = string.Empty;
    private string motherName;
    private string fatherName;

    private AnimationBase anime;
    /// <summary>
    /// Current step of the flow in Update; the comment there lists each value.
    /// </summary>
    private int commentStep = 0;
    private HorseBase.STATUS status;
    /// <summary>
    /// Ensures Update creates the particle effect only once.
    /// </summary>
    private bool didAddEffect = false;
    /// <summary>
    /// Guards instantiateSocialNetworkingUI, so a repeat call adds no second UI.
    /// </summary>
    private bool didAddSNUI = false;
    private GameObject socialNetworking = null;

    /// <summary>
    /// Awake
    /// </summary>
    void Awake() {
        camera3D = GameObject.Find("Camera(3D)");
        this.panelAnchorBottom = this.transform.FindChild("Anchor(Bottom)").gameObject;
        this.panelAnchorUp = this.transform.FindChild("Anchor(Up)").gameObject;

        GameObject nameLabelObj = this.transform.FindChild("Anchor(Up)/Label(Name)").gameObject;
        nameLabel = nameLabelObj.GetComponent<UILabel>();
    }

    /// <summary>
    /// Start
    /// </summary>
    void Start() {
        // Avoids restarting the birthday track when it is already playing.
        if (SoundManager.getNowBgm() != SoundManager.BGM.BIRTHDAY) {
            SoundManager.playBgm(SoundManager.BGM.BIRTHDAY, 1f, false);
        }

        //! 馬情報取得
        HttpConnectionScriptGetPonyInfo script = new HttpConnectionScriptGetPonyInfo();
        script.initSendData();
        HttpConnection.CallBack callBack = new HttpConnection.CallBack(this.recvHorseInfo);
        // The reply arrives in recvHorseInfo, which spawns into world; the rest of Start prepares
        // world.
        LayerConnection.ConnectionStart(script, callBack);


		ResolutionSupport.entryAnchorBottom(panelAnchorBottom);
		ResolutionSupport.entryAnchorUp(panelAnchorUp);
		// 馬表示
		GameObject parentObj = GameObject.Find("World");
		// Reuses existing "World" and "born" objects, so the hierarchy is not duplicated.
		if(parentObj == null) {
			parentObj = new GameObject();
			parentObj.name = "World";
		}

		Transform childTransform = parentObj.transform.FindChild("born");
		if(childTransform == null) {
			world = new GameObject();
			world.name = "born";
			world.transform.parent = parentObj.transform;
		}
		else {
			world = childTransform.gameObject;
		}

        //! カメラ
        this.camera3D.transform.localPosition = new Vector3(-2.3f, 2.6f, 4.8f);
        this.camera3D.transform.localEulerAngles = new Vector3(22f, 207f, 0f);
        this.camera3D.transform.localScale = new Vector3(1f, 1f, 1f);
        superCamera = this.camera3D.GetComponent<SuperCamera>();
        // A narrower view for this scene; OnDestroy sets it back to 60.
        superCamera.FOV = 40f;
    }

    /// <summary>
    /// Builds the scene from the reply. It takes the names and crown data and spawns the first
    /// horse entry as a baby model under world, with the stable beside it. It writes the sex and
    /// coat label and opens the opening message. Setting status also lets Update add the particle
    /// effect. commentStep is reset to 0, so the flow waits for this message's callback.
    /// </summary>
    public void recvHorseInfo(HttpConnectionScriptBase script) {
        HttpConnectionScriptGetPonyInfo getPonyInfo = (HttpConnectionScriptGetPonyInfo)script;
        this.parentName = getPonyInfo.motherName;
        this.eponym = getPonyInfo.eponym;
        this.eponymPos = getPonyInfo.eponymPos;
        this.motherName = getPonyInfo.motherName;
        this.fatherName = getPonyInfo.fatherName;
        this.ownerName = getPonyInfo.ownerName;
        if (getPonyInfo.extensionFlag == "1") {
            this.extensionFlag = true;
        }

        Hashtable h = getPonyInfo.horse[0] as Hashtable;
        var horseBase = HorseBase.createHorse(h, world.transform, "HorseBaby", "horseBabyHi");
        var obj = horseBase.gameObject;

        status = horseBase.Status;
        horseId = status.Id;

        // 使用するオブジェクトの設定
        obj.transform.parent = world.transform;
        obj.transform.localPosition = new Vector3(-4.5f, 0, 1.2f);
        obj.transform.eulerAngles = new Vector3(0, 70, 0);
        obj.transform.localScale = new Vector3(1, 1, 1);
        // The stable below is set to the same layer 8, so both models are on one layer.
        horseBase.changeLayer(8);

        // 名前作成
        string str = "";
        str += UtilityProject.SexString[status.Sex];
        str += Localiz.str[233];
        str += UtilityProject.getHorseHairColor(this.status.hairColor);
        nameLabel.text = str;
        GameObject obj3 = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("prefabs/home/Kyusha"));
        obj3.transform.parent = this.world.transform;
        obj3.transform.localPosition = new Vector3(0f, 0f, 0f);
        obj3.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        obj3.transform.localScale = new Vector3(1f, 1f, 1f);
        obj3.name = "stableModel";
        UtilityFunction.setlayer(obj3, 8);
        LightmapSupport.changeLightmap("Kyusha", 4);

        // コメント
        string commentStr = "";
        // A coat colour value of 8 uses a message without a colour name; every other value names
        // the colour.
        if (status.hairColor != 8)
        {
            commentStr += parentName + Localiz.str[236] + UtilityProject.getHorseHairColor(status.hairColor) + Localiz.str[237] + sexStr[status.Sex] + Localiz.str[238];
        }
        else
        {
            commentStr += parentName + Localiz.str[239] + sexStr[status.Sex] + Localiz.str[240];
        }
        string[] comBuf = { commentStr, string.Empty };
        this.commentObj = Comment.start(panelAnchorUp, -10f, comBuf, "common_message_face_2_0", true);
        if (this.commentObj != null) {
            commentObj.transform.localPosition = new Vector3(0, 780f, -10);
            this.comment = this.commentObj.GetComponent<Comment>();
            comment.setWaitMode(Comment.WAIT_MODE.WINDOW);
            comment.clearBackGround();
            // Every message window here reports to callBackComment, which adds one to commentStep.
            comment.setCallBack(gameObject, "callBackComment");
        }
        commentStep = 0;
        SoundManager.playSe(SoundManager.SE.HORSE_CHILD_NEIGH, 1f);
    }

    /// <summary>
    /// OnDestroy
    /// </summary>
    void OnDestroy() {
        // The effect object itself is a child of world and is removed with world below.
        UnityEngine.Object.Destroy(GetComponent<NewBornParticleEffect>());

        if (this.socialNetworking != null)
        {
            UnityEngine.Object.Destroy(this.socialNetworking);
        }

        // アンカー削除
        ResolutionSupport.clearAnchorBottom(this.panelAnchorBottom);
        ResolutionSupport.clearAnchorUp(this.panelAnchorUp);

        // Restores the field of view that Start narrowed.
        this.superCamera.FOV = 60f;

        UnityEngine.Object.Destroy(this.world);
        this.world = null;
    }

    /// <summary>
    /// Refetches the crown name and slot, and recvEponymName passes them to the naming panel. input
    /// is set only once createNameInputLayer has run, so this depends on the panel existing.
    /// </summary>
    public void sceneActivated() {
        HttpConnectionScriptGetEponymName script = new HttpConnectionScriptGetEponymName();
        script.initSendData();
        HttpConnection.CallBack callBack = new HttpConnection.CallBack(recvEponymName);
        LayerConnection.ConnectionStart(script, callBack);
    }

    public void recvEponymName(HttpConnectionScriptBase script) {
        HttpConnectionScriptGetEponymName getScript = (HttpConnectionScriptGetEponymName)script;
        this.eponym = getScript.eponym;
        this.eponymPos = getScript.eponymPos;
        // The panel's fields are set directly, before input.sceneActivated reads crownName for its
        // label.
        input.crownName = this.eponym;
        input.crownPos = this.eponymPos;
        input.sceneActivated();
    }


    /// <summary>
    /// Update
    /// </summary>
    void Update() {
        // Runs on the first frame after recvHorseInfo sets status. The new object has no parent
        // yet, so this position is a world position, and assigning the parent keeps it.
        // rankCapacity picks the star colour through the effect's colour setter.
        if (!this.didAddEffect && this.status != null) {
            GameObject particleSystem = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("prefabs/effects/newBorn/particleEffect"));
            particleSystem.transform.localPosition = new Vector3(-4.3f, 1.8f, 0.7f);
            particleSystem.transform.parent = world.transform;
            particleSystem.name = "newBornParticleEffect";
            NewBornParticleEffect neweffect  = particleSystem.GetComponent< NewBornParticleEffect >();
            neweffect.colour = status.rankCapacity;

            this.didAddEffect = true;
        }
        // Steps work as follows. 0 waits for the opening message, 1 shows the capacity message, 2
        // waits, 3 resets the window, 4 opens the naming panel and 5 waits for inputCallBack. 6
        // shows the naming message, 7 waits, 8 shows the entry message and stabling dialog, 9
        // waits, 10 acts on the naming result and 11 idles. A waiting step is left through
        // callBackComment, inputCallBack or next, and each of these adds one.
        if (commentStep == 0) {
            return;
        }
        else if (commentStep == 1) {
            // Each message destroys the old window and starts a new one, with the same placement
            // and callback.
            Destroy(commentObj);

            string text;
            string title;
            // title comes back through out; when it is not empty, it becomes the window title
            // using the born atlas.
            text = UtilityProject.getComment(status.rankCapacity, out title);
            string[] buf = { text, string.Empty };
            commentObj = Comment.start(panelAnchorUp, -10f, buf, "common_message_face_2_0", true);
            if (commentObj != null) {
                commentObj.transform.localPosition = new Vector3(0, 780f, -10);
                comment = commentObj.GetComponent<Comment>();
                comment.setWaitMode(Comment.WAIT_MODE.WINDOW);
                comment.clearBackGround();
                comment.setCallBack(gameObject, "callBackComment");
                if (title.CompareTo(string.Empty) != 0) {
                    comment.setWindow(title, "textures/born/BornAtlasPrefab");
                }
            }
            SoundManager.playSe(SoundManager.SE.SKILL_FOUND, 1f);
            commentStep++;
        }
        else if (commentStep == 2) {
        }
        else if (commentStep == 3) {
            // Clears the window before the naming panel reuses it for the parents' names line.
            comment.resetWindow();
            commentStep++;
        }
        else if (commentStep == 4) {
            // 名前決めレイヤー作成
            createNameInputLayer();
            commentStep++;
        }
        else if (commentStep == 5) {
            return;
        }
        else if (commentStep == 6) {
            // 命名完了コメント
            Destroy(commentObj);
            // status.Name was set from the panel in inputCallBack. The bracketed hex codes are
            // colour tags in the label text.
            string[] comBuf = { "[00FF00]" + status.Name + Localiz.str[241], string.Empty };
            commentObj = Comment.start(panelAnchorUp, -10f, comBuf, "common_message_face_2_0", true);
            if (commentObj != null) {
                commentObj.transform.localPosition = new Vector3(0f, 780f, -10);
                comment = commentObj.GetComponent<Comment>();
                comment.setWaitMode(Comment.WAIT_MODE.WINDOW);
                comment.clearBackGround();
                comment.setCallBack(gameObject, "callBackComment");
                // Moves on only when the window was created; otherwise this step runs again on the
                // next frame.
                commentStep++;
            }
        }
        else if (commentStep == 7) {
            if (!DataManager.Instance.appInfo.appleCheckFlag) {
            }
        }
        else if (commentStep == 8) {
            // 入場済コメント
            Destroy(commentObj);
            string[] comBuf = { Localiz.str[808] + "[00FF00]" + status.Name + "[FFFFFF]" + Localiz.str[809], string.Empty };
            commentObj = Comment.start(panelAnchorUp, -10f, comBuf, "common_message_face_2_0", true);
            if (commentObj != null) {
                commentObj.transform.localPosition = new Vector3(0f, 780f, -10);
                comment = commentObj.GetComponent<Comment>();
                comment.setWaitMode(Comment.WAIT_MODE.WINDOW);
                comment.clearBackGround();
                comment.setCallBack(gameObject, "callBackComment");
                commentStep++;
            }
            infoStablingObj = DialogInfoStablingImmediate.start(gameObject, -300f, horseId, status);
        }
        else if (commentStep == 9) {
            return;
        }
        else if (commentStep == 10) {
            // 0 and -1 close the scene, and the only other forwarded code, 100, goes to the limit
            // message. Both paths are reached only after steps 6 to 9 have shown the naming and
            // entry messages.
            if (inputRetCode == 0 || inputRetCode == -1) {
                close();
            }
            else {
                horseCountOver();
            }
            // Moves to 11, so neither action repeats on later frames.
            commentStep++;
        }
        else if (commentStep == 11) {
            return;
        }
    }

    //! 名前決めレイヤー作成
    private void createNameInputLayer() {
        // Fields are assigned right after Instantiate. Awake has already run and cleared
        // crownName, but Start, which reads these fields, has not yet run, so Start uses the
        // values set here.
        inputObj = Instantiate(Resources.Load("prefabs/layers/layerBorn/parts/BornInput")) as GameObject;
        inputObj.transform.parent = panelAnchorUp.transform;
        inputObj.transform.localPosition = new Vector3(-0f, -114f, 2.7f);
        inputObj.transform.eulerAngles = new Vector3(0f, 0f, 0f);
        inputObj.transform.localScale = new Vector3(1f, 1f, 1f);
        BornInput input = inputObj.GetComponent<BornInput>();
        // The panel shares this layer's message window; its result returns to inputCallBack.
        input.comment = comment;
        input.sex = status.Sex;
        input.age = UtilityProject.getHorseAge(status.Age, 0);
        input.horseId = horseId;
        input.parentObj = gameObject;
        input.callBackName = "inputCallBack";
        input.breedingCountFlag = true;
        input.crownName = eponym;
        input.crownPos = eponymPos;
        input.motherName = motherName;
        input.fatherName = fatherName;
        this.input = input;
    }

    //! 閉じる
    public void close() {
        SceneManager.Instance.changeScenePopWithEnable( true, true );
    }

    //! コメント用コールバック
    public void callBackComment() {
        // Completion callback for every message window that this layer starts.
        commentStep++;
    }

    //! 1日当たりの繁殖回数が最大値の場合
    private void horseCountOver() {
        // Reuses the current message window for the limit notice. Its callback is switched, so the
        // next completion calls callBackHorseCountMax and no longer advances commentStep.
        if (inputObj != null) {
            Destroy(inputObj);
            inputObj = null;
        }
        // Without the extension offer, an empty second entry is added, as in the two-entry buffers
        // used elsewhere.
        ArrayList comBuf = new ArrayList();
        if (extensionFlag) {
            comBuf.Add(Localiz.str[242]);
        }
        else {
            comBuf.Add(Localiz.str[243]);
            comBuf.Add(string.Empty);
        }
        string[] text = (string[])comBuf.ToArray(typeof(string));
        comment.setText(text);
        comment.resetCursor();
        comment.resetTouch();
        comment.setCallBack(gameObject, "callBackHorseCountMax");
    }
    //! メッセージ用コールバック
    private void callBackHorseCountMax() {
        // Reached when the limit notice finishes. With the extension offer, a yes/no dialog
        // chooses between the extension page and the foal page; without it, the foal page opens
        // directly.
        if (extensionFlag) {
            Dialog.start(gameObject, -150f, Dialog.STYLE.OK_NG, Localiz.str[244], "callBackExtensionDialog", null);
        }
        else {
            callFoalWebView();
        }
    }
    private void callBackExtensionDialog(Dialog.BUTTON button) {
        // Pops this scene before pushing the web view, unlike BornInput.pushButtonChange, which
        // disables the scene and pushes on top.
        if (button == Dialog.BUTTON.OK) {
            DataManager.Instance.webView.titlName = Localiz.str[245];
            DataManager.Instance.webView.apps = "web";
            DataManager.Instance.webView.page = "extension/farm";
            DataManager.Instance.webView.buttonClose = true;
            DataManager.Instance.webView.buttonBack = true;
            SceneManager.Instance.pop();
            SceneManager.Instance.push("sceneWebView");
        }
        else {
            callFoalWebView();
        }
    }
    /// <summary>
    /// Shared end for both limit branches; it shows a close button but no back button.
    /// </summary>
    private void callFoalWebView() {
        DataManager.Instance.webView.titlName = Localiz.str[246];
        DataManager.Instance.webView.apps = "web";
        DataManager.Instance.webView.page = "horse/foal";
        DataManager.Instance.webView.buttonClose = false;
        DataManager.Instance.webView.buttonBack = true;
        SceneManager.Instance.pop();
        SceneManager.Instance.push("sceneWebView");
    }

    //! 入力レイヤー用コールバック
    private void inputCallBack(int retCode) {
        // SendMessage from the naming panel calls this with 0, -1 or 100. The chosen name is
        // copied into status before the panel is destroyed. The panel is then replaced with a name
        // bar and the sex and coat label is cleared. commentStep goes from 5 to 6.
        inputRetCode = retCode;
        BornInput script = inputObj.GetComponent<BornInput>();
        status.Name = script.horseName;
        this.horseName = script.horseName;
        Destroy(inputObj);
        inputObj = null;
        GameObject originalObj = (GameObject)Instantiate(Resources.Load("prefabs/Common/CommonHorseNameBar"));
        originalObj.transform.parent = panelAnchorUp.transform;
        originalObj.transform.localPosition = new Vector3(0, 290f, -10f);
        originalObj.transform.localEulerAngles = new Vector3(0, 0, 0);
        originalObj.transform.localScale = new Vector3(1f, 1f, 1f);
        HorseNameBar bar = originalObj.GetComponent<HorseNameBar>();
        bar.setStatus(status);
        nameLabel.text = string.Empty;
        commentStep++;
        return;
    }

    /// <summary>
    /// Creates the bottom social UI under the bottom anchor with an SNManager of type 2; later
    /// calls do nothing.
    /// </summary>
    private void instantiateSocialNetworkingUI()
    {
        if (!this.didAddSNUI)
        {
            this.socialNetworking = (GameObject)Instantiate(Resources.Load("prefabs/Common/socialNetworkingUI"));
            this.socialNetworking.name = "socialNetworking";
            this.socialNetworking.transform.parent = this.panelAnchorBottom.transform;
            this.socialNetworking.transform.localPosition = new Vector3(0, -275f, -100f);
            this.socialNetworking.transform.localScale = Vector3.one;
            this.socialNetworking.AddComponent<SNManager>().type = 2;

            this.didAddSNUI = true;
        }
    }

    /// <summary>
    /// Public way to move the step machine forward by one without a message window.
    /// </summary>
    public void next() {
        commentStep++;
    }
}
