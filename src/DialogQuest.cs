/*
 * Shows a quest reward dialog built from a string-keyed Hashtable. startReceive creates the prefab
 * under a parent, fills the reward labels and comment, and asks an asset bundle for the item
 * sprite, which arrives later in setItemTexture. pushButtonOK ignores presses until that callback
 * has set itemImageDisplayed and a 10-frame cooldown has run out. An OK in quest state 2 writes
 * "3" into the table and opens a new dialog with it; in state 3 it notifies a callback target or
 * the parent. close and tweenScaleFinish share scaleFlag so the panel shrinks and is then
 * destroyed.
 */
using UnityEngine;
using System.Collections;


public class DialogQuest : MonoBehaviour
{
	private GameObject panelAnchorUp;

	private GameObject dlgObj;
	/// <summary>
	/// Set to 0 in Awake, to 1 once the settle tween has started, and to 2 by close;
	/// tweenScaleFinish destroys the dialog only at 2.
	/// </summary>
	private int scaleFlag;
    int questState;

    Hashtable table;

	GameObject parentObj;
	int step;
	float posZ;
	bool itemImageDisplayed;

	/// <summary>
	/// Frames left during which input is ignored; Update counts it down to 0.
	/// </summary>
	int touchIgnoreTime;
    // -------------------------------------------------------
static public void startReceive(GameObject obj, float z, Hashtable table)
{
	GameObject dlgObj = (GameObject)GameObject.Instantiate(Resources.Load("prefabs/Common/CommonDialogQuest"));
	dlgObj.transform.parent = obj.transform;
	dlgObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
	dlgObj.transform.localPosition = new Vector3(0.0f, 0.0f, z);
    
    DialogQuest dlg = dlgObj.GetComponent<DialogQuest>();
    // quest_state must hold an integer string, or int.Parse throws.
    dlg.questState = int.Parse(table["quest_state"] as string);
    dlg.table = table;
	dlg.parentObj = obj;
	dlg.dlgObj = dlgObj;
	dlg.posZ = z;

    GameObject panel = dlgObj.transform.FindChild("Panel").gameObject;

	SoundManager.playSe(SoundManager.SE.PRESENT_OPEN, 1.0f);

    GameObject obj2;
    UILabel label;

	obj2 = panel.transform.FindChild("Label(title)").gameObject;
	label = obj2.GetComponent<UILabel> ();
	label.text = "";

    obj2 = panel.transform.FindChild("Label(name)").gameObject;
    label = obj2.GetComponent<UILabel>();
    label.text = "";

    obj2 = panel.transform.FindChild("Label(lv)").gameObject;
    label = obj2.GetComponent<UILabel>();
    label.text = "";

    obj2 = panel.transform.FindChild("Label(reward)").gameObject;
    label = obj2.GetComponent<UILabel>();
    label.text = "";

    string name = table["img_name"] as string;
    // Keeps the 16 characters starting at index 5, so img_name must be at least 21 characters long
    // or Substring throws. The result is compared with the two names below and also sent as the
    // sprite name to load.
    name = name.Substring(5, 16);

    string item = "";

	int count = int.Parse(table["count"] as string);

	// Only counts above one get a suffix. For example, count 3 with icon_item_100040 gives item
	// "3P", while count 1 leaves item empty.
	if(count > 1){
		if(name == "icon_item_100040"){
			item = "" + item + count + "P";
		}else if(name == "icon_item_100050"){
			item = "" + item + count + Localiz.str[64];
		}else{
			item = "" + item + count + Localiz.str[65];
		}
	}
	
	obj2 = panel.transform.FindChild("Label(Recive)").gameObject;
	label = obj2.GetComponent<UILabel> ();
    label.text = Localiz.str[66] + (table["quest_reward_name"] as string) + Localiz.str[67] + item + Localiz.str[68];


    ArrayList names = new ArrayList();
    names.Add( name );
    // The bundle loads asynchronously and then calls setItemTexture on dlgObj. The loading
    // indicator started next is ended in that callback.
    AssetBundleManager.Instance.loadAssetBundle("commonItemAtlas", names, dlgObj, "setItemTexture" );
	SceneManager.Instance.nowLoadingStart ();
    dlg.itemImageDisplayed = false;

    // Awake already ran during Instantiate, so panelAnchorUp is set by this point.
    obj2 = dlg.panelAnchorUp.transform.FindChild("Comment/Label(Comment)").gameObject;
    label = obj2.GetComponent<UILabel>();
    label.text = table["quest_reward_comment"] as string;

    // The message cursor is always removed. If the reward comment is empty, the whole Comment
    // window is removed as well.
    GameObject obj3 = dlg.panelAnchorUp.transform.FindChild("Comment/messageCursor").gameObject;
    Destroy(obj3);

    if ((table["quest_reward_comment"] as string).CompareTo("") == 0)
    {
        GameObject parent = dlg.panelAnchorUp.transform.FindChild("Comment").gameObject;
        Destroy(parent);
    }
}

    // -------------------------------------------------------
    private void Awake()
    {
        this.panelAnchorUp = this.transform.FindChild("Anchor(Up)").gameObject;
        scaleFlag = 0;
	}
    // -------------------------------------------------------
    private void Start()
    {
		// Paired with the decrement in OnDestroy, so the guard count stays raised while this
		// dialog lives.
		DataManager.Instance.touchGuardCount++;
		touchIgnoreTime = 10;
		ResolutionSupport.entryAnchorUp( panelAnchorUp );
    }
    // -------------------------------------------------------
    private void OnDestroy()
    {
		DataManager.Instance.touchGuardCount--;
		ResolutionSupport.clearAnchorUp(panelAnchorUp);
    }
    // -------------------------------------------------------
    void Update()
    {
		if( touchIgnoreTime > 0 )
        	touchIgnoreTime--;

        //Androidのみ戻るボタンの制御を行える
		if (Application.platform == RuntimePlatform.Android)
        {
            // On Android the back key acts as OK, but only after the cooldown and while no loading
            // layer is shown. pushButtonOK then makes its own checks.
            if(touchIgnoreTime == 0 && !SceneManager.Instance.hasLayerNowLoading() && Input.GetKeyUp(KeyCode.Escape))
            {
                pushButtonOK();
            }
        }
    }
    // -------------------------------------------------------
	public void setItemTexture(ArrayList paraList){
		// paraList holds the sprite name first and the bundle second.
		string spriteName = (string)paraList[0];
		AssetBundle bundle = (AssetBundle)paraList[1];
		GameObject atlasObj = (GameObject)bundle.Load("commonItemAtlas", typeof(GameObject));
		
		GameObject obj;
		GameObject panel = gameObject.transform.FindChild("Panel").gameObject;
		obj = panel.transform.FindChild("Sprite (Reward)").gameObject;
		NGUISupport.changeSpriteImage(obj, spriteName, atlasObj);
		obj.transform.localScale = new Vector3(100.0f, 100.0f, 1.0f);
		// Ends the loading indicator that startReceive started. Setting the flag lets pushButtonOK
		// act from now on.
		SceneManager.Instance.nowLoadingEnd ();
		itemImageDisplayed = true;
	}
    // -------------------------------------------------------
	public void pushButtonOK()
	{
		if (itemImageDisplayed && touchIgnoreTime == 0) {
            // Restarting the cooldown blocks a second press while the close tween runs.
            touchIgnoreTime = 10;
            SoundManager.playSe(SoundManager.SE.OK, 1.0f);
            
            // State 2 reopens the dialog as state 3, with the same table and parent. This instance
            // keeps questState 2, so the state 3 block below skips it.
            if (questState == 2)
            {
                    table["quest_state"] = "3";
                    startReceive(parentObj, posZ, table);
            }

            if (questState == 3)
            {
                // A table that has callBackFunc must also hold a GameObject under callBackTarget.
                // Without callBackFunc, the parent gets calendarUpdate instead.
                if (table.ContainsKey("callBackFunc"))
                {
                    GameObject parent2 = (GameObject)table["callBackTarget"];
                    parent2.SendMessage((string)table["callBackFunc"]);
                }
                else
                {
                    parentObj.SendMessage("calendarUpdate");

                }
            }

            close();
        }

	}

    // -------------------------------------------------------
    public void pushButtonBack()
    {
        // Acts only while step is 1, then sets step to 2, so the block runs once.
        if (step == 1) {
            Transform tf = dlgObj.transform.FindChild("Panel/Button(OK)");
            Vector3 vec = tf.localPosition;
            // Moves the OK button 1500 units down in its local space.
            vec.y -= 1500.0f;
            tf.localPosition = vec;

            GameObject obj3 = panelAnchorUp.transform.FindChild("Comment/messageCursor").gameObject;
            Destroy(obj3);

            GameObject obj2 = panelAnchorUp.transform.FindChild("Comment/Label(Comment)").gameObject;
            UILabel label = obj2.GetComponent<UILabel>();
            label.text = table["quest_system_comment"] as string;
            step = 2;
        }
    }


    // -------------------------------------------------------
    public void close()
    {
        GameObject obj;

        obj = gameObject.transform.FindChild("Panel").gameObject;
        // Shrinks the panel to zero over 0.25 s. With scaleFlag at 2, the finish callback destroys
        // the dialog instead of settling it.
        TweenScale tween = TweenScale.Begin(obj, 0.25f, new Vector3(0.0f, 0.0f, 0.0f));
        tween.eventReceiver = gameObject;
        tween.callWhenFinished = "tweenScaleFinish";
        scaleFlag = 2;
    }

    // -------------------------------------------------------
    public void tweenScaleFinish(TweenScale scale)
    {
        // At 0, the tween that just ended is followed by a 0.1 s tween back to unit scale, and the
        // flag moves to 1. Later finishes before close then do nothing.
        if (scaleFlag == 0)
        {
            GameObject obj;
            
            obj = scale.gameObject;
            TweenScale.Begin(obj, 0.1f, new Vector3(1.0f, 1.0f, 1.0f));
            scaleFlag++;
        }

        if (scaleFlag == 2)
        {
            Destroy(gameObject);
        }
    }
}
