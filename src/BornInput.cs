/*
 * Runs the naming panel for a newborn horse. It fills pools of name parts from a text resource,
 * proposes a random two-part name that can include a crown name, and lets the player edit, reroll
 * or confirm it. Confirming checks only the length, asks for yes/no in a dialog, then sends the
 * name to the server. Result codes 0, -1 and 100 go to parentObj through SendMessage under
 * callBackName, and every other code shows a message and leaves the panel open. The creating layer
 * fills the public fields after Instantiate and before Start, because Awake clears crownName and
 * Start reads these fields.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;

//! 名付けレイヤー
public class BornInput : MonoBehaviour {
    private UILabel inputLabel;
    private UILabel crownNameLabel;
    [HideInInspector]
    public GameObject parentObj;
    /// <summary>
    /// Empty means no crown part; when set, makeRandomName puts it into one of the two name slots.
    /// </summary>
    [HideInInspector]
    public string crownName = string.Empty;
    /// <summary>
    /// 0 or 1 fixes the crown to the first or second slot, and 2 picks a slot at random on each
    /// attempt. Any other value matches neither slot, so the crown is left out.
    /// </summary>
    [HideInInspector]
    public int crownPos = 0;
    [HideInInspector]
    public string motherName = string.Empty;
    [HideInInspector]
    public string fatherName = string.Empty;
    [HideInInspector]
    public int horseId = -1;
    [HideInInspector]
    public string horseName = string.Empty;
    [HideInInspector]
    public int sex;
    [HideInInspector]
    public int age;
    [HideInInspector]
    public Comment comment;
    /// <summary>
    /// Name of the method on parentObj that receives the server result code through SendMessage.
    /// </summary>
    public string callBackName = string.Empty;
    /// <summary>
    /// Passed unchanged with the name-check request.
    /// </summary>
    public bool breedingCountFlag = true;

    /// <summary>
    /// Parts with an empty tag can be used for either sex. makeRandomName indexes this list first,
    /// then the list for the horse's sex.
    /// </summary>
    private ArrayList nameBoth = new ArrayList();
    private ArrayList nameMale = new ArrayList();
    private ArrayList nameFemale = new ArrayList();

    /// <summary>
    /// Awake runs during Instantiate, so this reset comes before the creator assigns crownName. The
    /// update lock taken here is released in OnDestroy and pushButtonChange.
    /// </summary>
    void Awake() {
        this.crownName = string.Empty;
        ResolutionSupport.Instance().updateLock = true;
        ResolutionSupport.Instance().updateLockWait = 1;
    }

    void Start() {
        Transform transform = this.transform.FindChild("Input");
        GameObject obj = transform.FindChild("Label").gameObject;
        this.inputLabel = obj.GetComponent<UILabel>();
        GameObject obj2 = this.transform.FindChild("Label(CrownName)").gameObject;
        this.crownNameLabel = obj2.GetComponent<UILabel>();

        #region 名前一覧作成
        TextAsset text = (TextAsset)Resources.Load("text/HorseRandomName");
        // Turns CRLF into LF, so splitting on '\n' leaves no trailing '\r' on the name field of
        // each line.
        string s = Regex.Replace(text.text, "\\r\\n", "\n");
        foreach (string line in s.Split('\n')) {
            string[] setName = line.Split(',');
            // Each line is read as "tag,name". A line with fewer than two fields or an empty name
            // is skipped, and so is a line whose tag matches neither localized tag.
            if (setName.Length >= 2 && setName[1].CompareTo(string.Empty) != 0) {
                if (setName[0].CompareTo(string.Empty) == 0) {
                    nameBoth.Add(setName[1]);
                }
                else if (setName[0].CompareTo(Localiz.str[0]) == 0) {
                    nameMale.Add(setName[1]);
                }
                else if (setName[0].CompareTo(Localiz.str[1]) == 0) {
                    nameFemale.Add(setName[1]);
                }
            }
        }
        #endregion

        // The pools must be filled before this first proposal is made.
        this.inputLabel.text = makeRandomName(sex);

        GameObject obj3 = this.transform.FindChild("Label(Sex)").gameObject;
        UILabel label = obj3.GetComponent<UILabel>();
        label.text = UtilityProject.SexString[sex] + age + Localiz.str[249];
        // Placeholder shown when there is no crown; sceneActivated uses a different string for the
        // same case.
        if (this.crownName.CompareTo(string.Empty) == 0) {
            this.crownNameLabel.text = Localiz.str[250];
        }
        else {
            this.crownNameLabel.text = crownName;
        }
        // The message window belongs to LayerBorn; its text is replaced with the line built from
        // the parents' names.
        if (this.comment != null) {
            string[] buf = { Localiz.str[251] + fatherName + Localiz.str[252] + motherName };

            this.comment.setText(buf);
            this.comment.resetWindow();
            this.comment.clearCursor();
        }
    }

    void OnDestroy() {
        ResolutionSupport.Instance().updateLock = false;
    }

    void Update() {
    }

    /// <summary>
    /// LayerBorn calls this after it refetches the crown name. It takes the lock again, since
    /// pushButtonChange released it, and refreshes the crown label. The proposed name changes only
    /// on the next reroll.
    /// </summary>
    public void sceneActivated() {
        ResolutionSupport.Instance().updateLock = true;
        ResolutionSupport.Instance().updateLockWait = 1;
        if (this.crownName.CompareTo(string.Empty) == 0) {
            this.crownNameLabel.text = Localiz.str[253];
        }
        else {
            this.crownNameLabel.text = crownName;
        }
    }

    //! 名前変更メッセージ押下
    public void pushButtonChange() {
        SoundManager.playSe( SoundManager.SE.OK, 1f );
        // Releases the lock before the web view scene is pushed; sceneActivated takes it again.
        ResolutionSupport.Instance().updateLock = false;
        DataManager.Instance.webView.titlName = Localiz.str[254];
        DataManager.Instance.webView.apps = "web";
        DataManager.Instance.webView.page = "status/ownernamechange";
        DataManager.Instance.webView.buttonClose = true;
        DataManager.Instance.webView.buttonBack = false;
        SceneManager.Instance.disable();
        SceneManager.Instance.push("sceneWebView");
    }

    //! OKボタン押下
    public void pushButtonOK() {
        SoundManager.playSe( SoundManager.SE.OK, 1f );
        bool isSafeChar = true;

        Regex re = new Regex(Localiz.str[255]);
        // Only the length is checked: 2 to 9 characters pass. A name of 1 or 10 characters gets
        // the error dialog.
        if (2 > this.inputLabel.text.Length || this.inputLabel.text.Length > 9) {
            isSafeChar = false;
        }

        if (isSafeChar) {
            //! 安全な文字であれば確認するか
            this.horseName = this.inputLabel.text;
            Dialog.start(gameObject, -150f, Dialog.STYLE.OK_NG, Localiz.str[256] + this.horseName + Localiz.str[257], "playerCheckCallBack", null );
        }
        else {
            //! 安全な文字でない場合
            Dialog.start(gameObject, -150f, Dialog.STYLE.OK, Localiz.str[258], string.Empty, null );
        }
    }

    //! ランダムボタン押下
    public void pushButtonRandom() {
        SoundManager.playSe( SoundManager.SE.OK, 1f );
        this.inputLabel.text = makeRandomName(sex);
    }

    /// <summary>
    /// Named as the callback of the confirm dialog. NG does nothing and leaves the panel open for
    /// another edit. On OK, the reply goes to checkHorseNameCallBack.
    /// </summary>
    private void playerCheckCallBack(Dialog.BUTTON button) {
        if (button == Dialog.BUTTON.OK) {
            HttpConnectionScriptPonyName script = new HttpConnectionScriptPonyName();
            script.initSendData(horseId, inputLabel.text, breedingCountFlag);
            HttpConnection.CallBack callBack = new HttpConnection.CallBack(checkHorseNameCallBack);
            LayerConnection.ConnectionStart(script, callBack);
        }
    }

    /// <summary>
    /// Builds a two-part name and retries until it fits in 6 characters. The shared pool and the
    /// pool for the horse's sex form one index range. With 3 shared and 2 male parts, max is 5, and
    /// a roll of 4 becomes nameMale[4 - 3], which is nameMale[1]. baseName starts with 10
    /// characters only so that the loop runs at least once. limit allows 101 attempts, from 100
    /// down to -1, and a result still longer than 6 is replaced by a fixed localized name.
    /// </summary>
    private string makeRandomName( int sex ) {
        int max = nameBoth.Count;
        string baseName = "0123456789";
        if (sex == 0) { //牡=0 牝=1
            max += nameMale.Count;
        }
        else {
            max += nameFemale.Count;
        }

        int limit = 100;
        while (baseName.Length > 6) {
            int numCrown = -1;
            if (crownName.Length > 0) {
                if ( crownPos == 2 ) {
                    // Random.Range with int bounds excludes the upper bound, so this gives slot 0
                    // or 1.
                    numCrown = UnityEngine.Random.Range(0, 2);
                }
                else {
                    numCrown = crownPos;
                }
            }
            baseName = string.Empty;
            for (int n = 0; n < 2; n++) {
                if (numCrown == n) {
                    baseName += crownName;
                }
                else {
                    int num = UnityEngine.Random.Range(0, max);
                    if (num < nameBoth.Count) {
                        baseName += (string)nameBoth[num];
                    }
                    else {
                        num -= nameBoth.Count;
                        if (sex == 0) {
                            baseName += (string)nameMale[num];
                        } else {
                            baseName += (string)nameFemale[num];
                        }
                    }
                }
            }
            limit--;
            if (limit < 0) {
                break;
            }
        }
        if (baseName.Length > 6) {
            baseName = Localiz.str[259];
        }
        return baseName;
    }

    /// <summary>
    /// Keeps the label and the field in step; the next makeRandomName uses the new crown.
    /// </summary>
    public void setCrownName( string name ) {
        this.crownNameLabel.text = name;
        this.crownName = name;
    }

    public string getInputName() {
        return this.inputLabel.text;
    }

    public void checkHorseNameCallBack(HttpConnectionScriptBase script) {
        HttpConnectionScriptPonyName scriptName = (HttpConnectionScriptPonyName)script;
        // 0 and -1, as well as 100, end the panel's work and go to the parent. LayerBorn treats
        // 100 differently from the other two. Every other code shows a message here and keeps the
        // panel for another try.
        if (scriptName.resultNo == 0 || scriptName.resultNo == -1) {
            parentObj.SendMessage(callBackName, scriptName.resultNo);
        }
        else if (scriptName.resultNo == 100) {
            parentObj.SendMessage(callBackName, scriptName.resultNo );
        }
        else {
            string str = string.Empty;
            switch (scriptName.resultNo) {
                case 1:
                    str = Localiz.str[260];
                    break;
                case 2:
                    str = Localiz.str[260];
                    break;
                case 3:
                    str = Localiz.str[262];
                    break;
                case 4:
                    str = Localiz.str[263];
                    break;
                case 5:
                    str = Localiz.str[264];
                    break;
                default:
                    str = Localiz.str[265];
                    break;
            }
            Dialog.start(gameObject, -20f, Dialog.STYLE.OK, str, null, null);
        }
    }
}
