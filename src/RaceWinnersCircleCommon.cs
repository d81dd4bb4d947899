/*
 * Fills a winners-circle screen from a WinnersCircleDataCommon record and loads the jockey's face
 * icon. Awake caches the labels and sprites under the Anchor(Up) and Anchor(Bottom) children,
 * registers both anchors for resizing and adds a touch-screen prefab; OnDestroy unregisters the
 * same anchors. initialize must run before startReadJockeyImage, because it stores the jockey
 * number that names the asset bundle. startReadJockeyImage shows a loading indicator and passes
 * loadTextureCallBack by name to AssetBundleManager; that callback applies the texture and ends
 * the indicator. pushNext and the pushNextFlag property both write one flag that records a
 * continue press.
 */
using UnityEngine;
using System.Collections;

public class RaceWinnersCircleCommon : MonoBehaviour
{
    /// <summary>
    /// Only pushNext and the pushNextFlag setter write this; nothing in this class clears it.
    /// </summary>
    private bool _pushNextFlag;
    public string[] sexString = { Localiz.str[0], Localiz.str[1], Localiz.str[777] };
    private GameObject anchorUpObj;
    private GameObject anchorBottomObj;
    private GameObject raceName;
    private GameObject raceNameU;
    private GameObject raceNameD;
    private GameObject raceNameL;
    private GameObject raceNameR;
    private GameObject ownerName;
    private GameObject horseName;
    private GameObject jockeyName;
    private GameObject sex;
    private GameObject age;
    private GameObject winCount;
    private GameObject money;
    private GameObject raceTitle;
    private GameObject raceClass;
    private GameObject horseClass;
    /// <summary>
    /// Filled by initialize with the owner, race and horse names under the keys "ownerName",
    /// "raceName" and "horseName".
    /// </summary>
    public Hashtable snsHash = new Hashtable();
    /// <summary>
    /// Set by initialize and used to build the asset name; before initialize it is null, so the
    /// name would be just "jockey-face-".
    /// </summary>
    private string jockeyNo;
    private GameObject jockeyAtlasObj;

    // タッチスクリーン用
    TouchScreen touchScreenScript;

    // Use this for initialization
    private void Awake()
    {
        // FindChild returns null for a missing child, so a renamed child makes .gameObject throw
        // here and leaves the later fields unset.
        anchorUpObj = transform.FindChild("Anchor(Up)").gameObject;
        anchorBottomObj = transform.FindChild("Anchor(Bottom)").gameObject;

        // リサイズ
        ResolutionSupport.entryAnchorUp(anchorUpObj);
        // Every anchor registered here is released in OnDestroy, so the two lists stay paired.
        ResolutionSupport.entryAnchorBottom(anchorBottomObj);

        // 背景リサイズ
        Transform bg = transform.FindChild("bg");
        bg.localScale = new Vector3(640, 1136, 1);

        raceTitle = anchorUpObj.transform.FindChild("raceTitle").gameObject;
        raceName = anchorUpObj.transform.FindChild("raceName").gameObject;
        raceNameU = anchorUpObj.transform.FindChild("raceName_u").gameObject;
        raceNameD = anchorUpObj.transform.FindChild("raceName_d").gameObject;
        raceNameL = anchorUpObj.transform.FindChild("raceName_l").gameObject;
        raceNameR = anchorUpObj.transform.FindChild("raceName_r").gameObject;
        raceClass = anchorUpObj.transform.FindChild("raceClass").gameObject;

        horseClass = anchorBottomObj.transform.FindChild("horseClass").gameObject;
        ownerName = anchorBottomObj.transform.FindChild("ownerName").gameObject;
        horseName = anchorBottomObj.transform.FindChild("horseName").gameObject;
        jockeyName = anchorBottomObj.transform.FindChild("jockeyName").gameObject;
        sex = anchorBottomObj.transform.FindChild("sex").gameObject;
        age = anchorBottomObj.transform.FindChild("age").gameObject;
        winCount = anchorBottomObj.transform.FindChild("winCount").gameObject;
        money = anchorBottomObj.transform.FindChild("money").gameObject;

        // タッチスクリーン
        GameObject temp = (GameObject)GameObject.Instantiate(Resources.Load("prefabs/Common/CommonTouchScreen"));
        // The prefab is parented to this screen at unit scale and z -100 in local space.
        temp.transform.parent = this.transform;
        temp.transform.localScale = new Vector3(1, 1, 1);
        temp.transform.localPosition = new Vector3(0, 0, -100);

        touchScreenScript = temp.GetComponent<TouchScreen>();
        // countStart is set as soon as the touch screen exists, before initialize has filled any
        // labels.
        touchScreenScript.countStart = true;
    }

    void OnDestroy()
    {
        // アンロード
        ResolutionSupport.clearAnchorUp(anchorUpObj);
        ResolutionSupport.clearAnchorBottom(anchorBottomObj);
    }
    //--------------------------------------------------------
    public void initialize(WinnersCircleDataCommon ws)
    {
        // The displayed age is derived from the stored age value and the current in-game calendar
        // date, not shown raw.
        int horseAge = UtilityProject.getHorseAge(ws.age, DataManager.Instance.calender.date);

        snsHash["ownerName"] = ws.ownerName;
        snsHash["raceName"] = ws.raceName;
        snsHash["horseName"] = ws.horseName;

        jockeyNo = "" + ws.jockeyID;

        horseName.transform.GetComponent<UILabel>().text = ws.horseName;
        raceName.transform.GetComponent<UILabel>().text = ws.raceName;
        raceNameU.transform.GetComponent<UILabel>().text = ws.raceName;
        raceNameD.transform.GetComponent<UILabel>().text = ws.raceName;
        raceNameL.transform.GetComponent<UILabel>().text = ws.raceName;
        raceNameR.transform.GetComponent<UILabel>().text = ws.raceName;
        ownerName.transform.GetComponent<UILabel>().text = ws.ownerName;
        jockeyName.transform.GetComponent<UILabel>().text = ws.jockeyName;

        // This local array hides the public field of the same name; ws.sex must be 0, 1 or 2, or
        // the lookup throws IndexOutOfRangeException.
        string[] sexString = { Localiz.str[0], Localiz.str[1], Localiz.str[777] };

        sex.transform.GetComponent<UILabel>().text = sexString[ws.sex];
        age.transform.GetComponent<UILabel>().text = "" + horseAge + Localiz.str[249];
        winCount.transform.GetComponent<UILabel>().text = ws.raceTotalCount.ToString() + Localiz.str[719] + ws.winCount.ToString() + Localiz.str[720];

        string moneyStr = string.Empty;
        // Money is split into a 10000s part and a remainder; 12345 shows "1", str[687], "2345",
        // str[688], "G".
        if (ws.money >= 10000)
        {
            moneyStr += ws.money / 10000 + Localiz.str[687];
        }

        // Zero or negative money skips both parts and shows "0G"; an exact 20000 still prints a
        // "0" remainder with str[688].
        if (ws.money > 0)
        {
            moneyStr += ws.money % 10000 + Localiz.str[688];
        }
        else
        {
            moneyStr += "0";
        }

        moneyStr += "G";
        money.transform.GetComponent<UILabel>().text = moneyStr;

        // レース名ロゴ
        string spriteName = "race_name_normal";

        // Race ID checks come first, so these IDs pick their own logo whatever their rank; other
        // races use rank 6 to 11, and any other rank keeps the normal logo.
        if (ws.raceID == 30100 || ws.raceID == 25004)
        {
            spriteName = "race_name_arc";
        }
        else if (ws.raceID == 30103 || ws.raceID == 30102)
        {
            spriteName = "race_name_breeders";
        }
        else if (ws.raceID == 30101)
        {
            spriteName = "race_name_dubaiwc";
        }
        else if (ws.raceID == 30104 || ws.raceID == 30105 || ws.raceID == 30106 || ws.raceID == 30107)
        {
            spriteName = "race_name_hongkong";
        }
        else if (ws.raceRank == 6)
        {
            spriteName = "race_name_g3";
        }
        else if (ws.raceRank == 7)
        {
            spriteName = "race_name_g2";
        }
        else if (ws.raceRank == 8)
        {
            spriteName = "race_name_g1";
        }
        else if (ws.raceRank == 9)
        {
            spriteName = "race_name_jpn3";
        }
        else if (ws.raceRank == 10)
        {
            spriteName = "race_name_jpn2";
        }
        else if (ws.raceRank == 11)
        {
            spriteName = "race_name_jpn1";
        }

        NGUISupport.changeSpriteImage(raceTitle, spriteName);
        // The scale is set again after the sprite swap so every logo appears at 594 by 154.
        raceTitle.transform.localScale = new Vector3(594, 154, 1);

        // レース名帯
        string raceClassStr = "FarmStatusClassNew";
        // Ranks 1 to 11 replace these defaults; any other rank keeps the "New" band on both
        // sprites.
        string horseClassStr = "FarmStatusClassNew";

        //レースクラス
        if (ws.raceRank == 6)
        {
            raceClassStr = "FarmStatusClassG3";
            // For ranks 6 to 11 the race band shows the grade and the horse band shows Open; for
            // ranks 1 to 5 both bands match.
            horseClassStr = "FarmStatusClassOpen";
        }
        else if (ws.raceRank == 7)
        {
            raceClassStr = "FarmStatusClassG2";
            horseClassStr = "FarmStatusClassOpen";
        }
        else if (ws.raceRank == 8)
        {
            raceClassStr = "FarmStatusClassG1";
            horseClassStr = "FarmStatusClassOpen";
        }
        else if (ws.raceRank == 5)
        {
            raceClassStr = "FarmStatusClassOpen";
            horseClassStr = "FarmStatusClassOpen";
        }
        else if (ws.raceRank == 4)
        {
            raceClassStr = "FarmStatusClass1600";
            horseClassStr = "FarmStatusClass1600";
        }
        else if (ws.raceRank == 3)
        {
            raceClassStr = "FarmStatusClass1000";
            horseClassStr = "FarmStatusClass1000";
        }
        else if (ws.raceRank == 2)
        {
            raceClassStr = "FarmStatusClass500";
            horseClassStr = "FarmStatusClass500";
        }
        else if (ws.raceRank == 1)
        {
            raceClassStr = "FarmStatusClassNoWin";
            horseClassStr = "FarmStatusClassNoWin";
        }
        else if (ws.raceRank == 9)
        {
            raceClassStr = "FarmStatusClassJPN3";
            horseClassStr = "FarmStatusClassOpen";
        }
        else if (ws.raceRank == 10)
        {
            raceClassStr = "FarmStatusClassJPN2";
            horseClassStr = "FarmStatusClassOpen";
        }
        else if (ws.raceRank == 11)
        {
            raceClassStr = "FarmStatusClassJPN1";
            horseClassStr = "FarmStatusClassOpen";
        }

        NGUISupport.changeSpriteImage(raceClass, raceClassStr);
        NGUISupport.changeSpriteImage(horseClass, horseClassStr);

        //ラベルの長さからポジションを変更
        float wide = NGUISupport.getLabelWidth(raceName);
        // The band's x is half the label width to the left, so a 300-wide name puts it at x -150.
        raceClass.transform.localPosition = new Vector3(-(wide / 2), 342, -77);

    }

    public string ret(string a)
    {
        return a;
    }
    private void loadTextureCallBack(ArrayList paraList)
    {
        // The list holds the asset path at index 0 and the loaded bundle at index 1, and the
        // texture is loaded from the bundle by that path.
        string path = (string)paraList[0];
        AssetBundle ab = (AssetBundle)paraList[1];

        Texture tex = (Texture)ab.Load(path, typeof(Texture));
        // GameObject.Find searches the whole scene by name, not only this object's children.
        GameObject temp = GameObject.Find("jockeyIconTex").gameObject;

        NGUISupport.changeSimpleTextureImage(temp, tex);
        temp.transform.localScale = new Vector3(120, 132, 1);
        // Ends the loading indicator started in startReadJockeyImage.
        SceneManager.Instance.nowLoadingEnd();
    }

    // continueボタン用
    public bool pushNextFlag
    {
        get { return _pushNextFlag; }
        set { _pushNextFlag = value; }
    }

    // 次の処理に移るときに呼ぶ
    public void pushNext()
    {
        _pushNextFlag = true;
    }
    public void startReadJockeyImage()
    {
        string assetName = "jockey-face-" + jockeyNo;

        ArrayList pathList = new ArrayList();
        pathList.Add(assetName);

        // The callback is passed as a method name on this gameObject, so renaming
        // loadTextureCallBack breaks the link without a compile error.
        AssetBundleManager.Instance.loadAssetBundle(assetName, pathList, gameObject, "loadTextureCallBack");

        SceneManager.Instance.nowLoadingStart();

    }
}
